/*
 * Shield stone that adds its SheildEffect to a target's DamageControl while it stands. Each frame
 * it draws a scrolling beam from BeamStart to TargetTransform, places a particle at the target,
 * and registers itself as an aim target. When its own DamageControl reports Dead, it spawns a
 * destroy effect and takes back its bonus. It then destroys the beam, the particle and itself.
 */
using UnityEngine;

public class SheildStone : MonoBehaviour {
	
	public GameObject Target;
	public DamageControl TargetDamage;
	public Transform TargetTransform;
	public GameObject BeamPrefab1;
	public GameObject ParticlePrefab1;
	
	public GameObject DestroyParticle1;
	
	public GameObject Beam;
	public GameObject Particle;
	
	public Transform BeamStart;
	
	public float SheildEffect=0.1f;
	
	private Vector2 TexOffset=Vector2.zero;
	
	private DamageControl damage;
	
	
	void Awake()
	{
		// Fetched in Awake so Update can check Dead.
		damage=GetComponent<DamageControl>();
	}
	
	// Use this for initialization
	void Start () {
		Beam=Instantiate(BeamPrefab1) as GameObject;
		Particle=Instantiate(ParticlePrefab1) as GameObject;
		
		TargetDamage=Target.GetComponent<DamageControl>();
		// Adding rather than assigning lets several stones stack on one target, and each removes
		// only its own share when it dies.
		TargetDamage.SheildEffect+=SheildEffect;
		
		GameControl.MainGameControl.AimTargets.Add(transform);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 pos=TargetTransform.position;
		
		float dist=Vector3.Distance(BeamStart.position,pos);
		Vector3 forward=pos-BeamStart.position;
		Beam.transform.position=BeamStart.position;
		// The beam is stretched along one axis by the distance and turned to lie along the line to
		// the target.
		Beam.transform.localScale=new Vector3(1f,dist,1f);
		Beam.transform.rotation=Quaternion.LookRotation(-forward)*Quaternion.Euler(new Vector3(-90f,0f,0f));
		
		// Scrolling the texture 3 units per second makes the beam appear to flow.
		TexOffset.y-=3f*Time.deltaTime;
		Beam.renderer.material.mainTextureOffset=TexOffset;
		
		Particle.transform.position=pos;
		
		//dead
		if(damage.Dead)
		{
			GameObject destroyParticle=Instantiate(DestroyParticle1) as GameObject;
			
			destroyParticle.transform.position=transform.position;
			
			Destroy(destroyParticle,2.0f);
			
			TargetDamage.SheildEffect-=SheildEffect;
			Destroy(Beam);
			Destroy(this.Particle);
			Destroy(gameObject);
		}
	}
}
