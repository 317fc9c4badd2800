//number of upgrade tracks the inventory keeps
public class UpgradeGallery
{
    public const int NumberOfUpgrades = 4;
}
