/*
 * Spawns enemies at randomly chosen distinct spawn points. Spawn draws indices without repeats,
 * then creates a prefab copy at each point facing that point's forward, makes its AI active at
 * once and puts it on alert. Gizmos link the factory to each point in the editor.
 */
using UnityEngine;

public class EnemyFactory : MonoBehaviour {
	
	public Transform[] SpawnPoints;
	public GameObject EnemyPrefab;	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Spawn( int count)
	{
		// The clamp keeps enough free points for the retry loop below to finish.
		if( count > SpawnPoints.Length)
			count = SpawnPoints.Length;
		bool[] taken = new bool[ SpawnPoints.Length];
		int[] chosen = new int[ count];
		for( int j = 0; j < count; ++j)
		{
			// Draws again until it finds an index not yet taken.
			while( true)
			{
				int index = Random.Range( 0, SpawnPoints.Length);
				if( !taken[ index])
				{
					taken[ index] = true;
					chosen[ j] = index;
					break;
				}
			}
		}
		for( int i = 0; i < count; ++i)
		{
			GameObject enemy = (GameObject) Instantiate( EnemyPrefab);	
			enemy.transform.position = SpawnPoints[ chosen[ i]].position;
			enemy.transform.forward = SpawnPoints[ chosen[ i]].forward;
			// The prefab must carry an AIBase, since the result is used without a null check.
			AIBase ab = enemy.GetComponent<AIBase>();
			ab.DeactiveOnStart = false;
			ab.ForceAlert();
		}
	}
	
	
	void OnDrawGizmos()
	{
		if( SpawnPoints != null)
		{
			int count = SpawnPoints.Length;
			for( int i = 0; i < count; ++i)
				if( SpawnPoints[i] != null)
				{
					Gizmos.color = Color.yellow;
					Gizmos.DrawLine( transform.position, SpawnPoints[i].transform.position);
				}
		}
	}
}
