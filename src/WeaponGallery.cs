//number of weapons the inventory keeps
public class WeaponGallery
{
    public const int AllWeaponsLen = 10;
}
