/*
 * Builds each scene by name from placeholder objects made through Make, Tex, Clip and Prefab;
 * Driver.Start installs Build as the host's scene builder. Build runs Common first for each scene,
 * which fills the shared content field with level, weapon, armour, item, upgrade and challenge
 * data and with the menu prefabs. The scene's own objects follow, and Arena and Pickup read
 * content, so Common must come first. The helpers at the end lay out menu buttons in a grid of
 * screen fractions, which Driver.Click turns back into pixels.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    //builds each scene the game loads from plain placeholder objects, as Unity would load it from its scene file
    public static partial class Scenes
    {
        /// <summary>
        /// Returns true when it built a scene. Level1 to Level18 build the arena for that number.
        /// Level0, Level19 or a non-number after Level fail the test and match no case below, so
        /// Build returns false, as for any unknown name.
        /// </summary>
        public static bool Build(string name)
        {
            if (name.StartsWith("Level") && int.TryParse(name.Substring(5), out int level) && level >= 1 && level <= 18)
            {
                Common();
                Arena(level);
                return true;
            }
            switch (name)
            {
                case "MainMenu":
                    Common();
                    // This scene adds its own MainMenu object beside the copy that Common put in
                    // MenuControl's list.
                    Make<MenuBack>("MenuBack").Background = Tex("MenuBackground");
                    MenuHero hero = Make<MenuHero>("MenuHero");
                    hero.gameObject.AddComponent<Animation>();
                    hero.AnimPack = Clips(hero.gameObject, "RostamStand1");
                    MainMenu();
                    return true;
                case "PreLevel":
                    Common();
                    PregameMenu();
                    return true;
                case "StoryViewer":
                    Common();
                    // The viewer gets one StoryInfo child for each story in StoryOfLevel plus
                    // Story-End, each with two images named after the story with -1 and -2. Only
                    // Story-End names a next scene, Credits.
                    StoryViewer viewer = Menu<StoryViewer>("StoryViewer", "BtnSkip");
                    viewer.Background = Tex("StoryBackground");
                    List<StoryInfo> stories = new List<StoryInfo>();
                    foreach (string story in StoryOfLevel.Values.Concat(new[] { "Story-End" }))
                    {
                        StoryInfo info = Make<StoryInfo>(story, viewer.transform);
                        info.images = new[] { Tex(story + "-1"), Tex(story + "-2") };
                        if (story == "Story-End")
                            info.NextScene = "Credits";
                        stories.Add(info);
                    }
                    viewer.Stories = stories.ToArray();
                    return true;
                case "Credits":
                    Common();
                    Menu<CreditsMenu>("CreditsMenu", "Text", "FinalText", "BtnExit");
                    return true;
                case "GameOver":
                    Common();
                    Menu<GameOverMenu>("GameOverMenu", "BtnLevel", "BtnBestLevel", "BtnExit");
                    return true;
            }
            return false;
        }

        //the story of each level that has one, by level number
        static readonly Dictionary<int, string> StoryOfLevel = new Dictionary<int, string>
        {
            { 1, "Story-Begin" }, { 4, "Story-Div" }, { 7, "Story-Dragon" }, { 12, "Story-Witch" }, { 16, "Story-Last" }
        };

        /// <summary>
        /// Each Common call sets this field, and Arena, Pickup and Loot read it, so it refers to
        /// the content of the most recently built scene.
        /// </summary>
        static GlobalContent content;

        //the objects every scene of the game holds
        static void Common()
        {
            content = Make<GlobalContent>("GlobalContent");
            content.DebugOptions = Make<DebugOptions>("DebugOptions", content.transform);
            content.Skin1 = new GUISkin { name = "Skin1" };
            content.square = Tex("square");
            content.ButtonClickSound1 = Clip("Menu2");
            content.HitSparkPrefab1 = Prefab("HitSpark");
            content.AirStompParticlePrefab1 = Prefab("AirStompParticle");
            content.AirStompDecalPrefab1 = Prefab("AirStompDecal");
            content.HealParticle1 = Prefab("HealParticle");
            content.LandParticle1 = Prefab("LandParticle");

            // Level objects are numbered from 1, while LevelID counts from 0. RewardWeapon is set
            // for i = 1, 4, 7, 10, 13 and 16, where i / 3 % 4 gives 0, 1, 2, 3, 0, 1 and so
            // weapons 1, 2, 7, 9, 1, 2; every other level gets -1. ResetOnDeath holds for i = 3,
            // 7, 11 and 15, that is Levels 4, 8, 12 and 16.
            content.LevelInfos = new LevelInfo[18];
            for (int i = 0; i < 18; i++)
            {
                LevelInfo level = Make<LevelInfo>("Level" + (i + 1), content.transform);
                level.LevelID = i;
                level.LevelImage = Tex("LevelImage" + (i + 1));
                level.StoryName = StoryOfLevel.ContainsKey(i + 1) ? StoryOfLevel[i + 1] : string.Empty;
                level.RewardWeapon = i % 3 == 1 ? new[] { 1, 2, 7, 9 }[i / 3 % 4] : -1;
                level.ResetOnDeath = i % 4 == 3;
                content.LevelInfos[i] = level;
            }

            // Each weapon's stats rise with its index: the tenth, Golden Sword at i = 9, costs 20
            // + 135 = 155 and has damage 3.75 and AI damage 1.4.
            string[] weapons = { "Copper Sword", "Iron Sword", "Steel Sword", "Steel Axe", "Mithril Sword",
                "Mithril Hammer", "Mithril Twin", "Bronze Axe", "Mithril Axe", "Golden Sword" };
            content.WeaponPrefabs = new Weapon[weapons.Length];
            for (int i = 0; i < weapons.Length; i++)
            {
                Weapon weapon = Make<Weapon>("Weapon-" + weapons[i]);
                weapon.Title = weapons[i];
                weapon.Info = "A weapon for the bold.";
                weapon.Icon1 = Tex("Icon-" + weapons[i]);
                weapon.Price = 20 + 15 * i;
                weapon.Damage = 1.5f + 0.25f * i;
                weapon.AIDamage = 0.5f + 0.1f * i;
                Asset(weapon.gameObject);
                content.WeaponPrefabs[i] = weapon;
            }

            // Armour prices run from 60 for the helmet up to 100 for the belt.
            string[] armour = { "Helmet", "Breastplate", "Left Shoulder", "Right Shoulder", "Belt" };
            content.ArmorPartPrefabs = new ArmorPart[armour.Length];
            for (int i = 0; i < armour.Length; i++)
            {
                ArmorPart part = Make<ArmorPart>("Armour-" + armour[i]);
                part.Title = armour[i];
                part.Info = "Keeps a blow away.";
                part.Icon1 = Tex("Icon-" + armour[i]);
                part.Price = 60 + 10 * i;
                Asset(part.gameObject);
                content.ArmorPartPrefabs[i] = part;
            }

            // All five item templates share one PickupMessage prefab, and items pair with prices
            // by index, so Dager costs 3. Pickup reads content.HealParticle1, which is why that
            // field is set above, before this loop.
            GameObject message = Make<GuiElm3D>("PickupMessage").gameObject;
            Asset(message);
            string[] items = { "Gold", "Meat", "Iron", "Scroll", "Dager" };
            int[] prices = { 1, 5, 10, 15, 3 };
            content.Items = new Pickup[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                content.Items[i] = Pickup(items[i], prices[i], message);
                Asset(content.Items[i].gameObject);
            }
            // PickUpPrefabs holds the same objects as Items, taken as GameObjects.
            content.PickUpPrefabs = content.Items.Select(p => p.gameObject).ToArray();

            GameObject dagger = Make<ThrowingDager>("ThrowingDager").gameObject;
            Asset(dagger);
            content.ThrowablePrefabs = new[] { dagger };

            string[] upgrades = { "Health", "FistChain", "WpnChain", "HeavyAttack" };
            content.UpgradeInfos = upgrades.Select(u =>
            {
                UpgradeInfo info = Make<UpgradeInfo>("Upgrade-" + u, content.transform);
                info.Infos = new[] { Tex(u + "-1"), Tex(u + "-2"), Tex(u + "-3") };
                return info;
            }).ToArray();

            // Challenges pair with counts by index, and rewards rise by 25, from 25 for the first
            // to 150 for the sixth.
            string[] challenges = { "Eat 5 pieces of meat", "Throw 5 things", "Hunt 3 sheep", "Keep 100 gold",
                "Raise a weapon to level 10", "Break 3 combat dummies" };
            int[] counts = { 5, 5, 3, 100, 1, 3 };
            content.ChallengeInfos = new ChallengeInfo[challenges.Length];
            for (int i = 0; i < challenges.Length; i++)
            {
                ChallengeInfo info = Make<ChallengeInfo>("Challenge" + (i + 1), content.transform);
                info.Text = challenges[i];
                info.MaxCount = counts[i];
                info.Reward = 25 * (i + 1);
                content.ChallengeInfos[i] = info;
            }

            MenuControl menus = Make<MenuControl>("MenuControl");
            // MenuControl holds one asset instance of each menu that MenuPrefabs builds.
            menus.MenuPrefabs = MenuPrefabs();

            Make<FadeSystem>("FadeSystem").Image = Tex("Black");

            //made before the scene's own objects: the inventory the scene's scripts share is the last one made
            Make<AdPlayControl>("AdPlayControl");
            Make<IAPControl>("IAPControl");
            MusicPlayer music = Make<MusicPlayer>("MusicPlayer");
            music.gameObject.AddComponent<AudioSource>().clip = Clip("Music1");

            // The gallery's clips are made by passing Clip to Select as the function, one clip per
            // name.
            SoundGallery sounds = Make<SoundGallery>("SoundGallery");
            sounds.gameObject.AddComponent<AudioSource>();
            sounds.Sounds = new[] { "Menu1", "Menu2", "Menu3", "Menu4", "Menu5", "Menu6", "Swing1", "Hit1", "Land1", "Land2",
                "AirStomp2", "FlameProjectile1", "CharPain2", "Eat1", "Lever1", "Lever2", "BladeCut3", "DragonSound1",
                "DragonSound2", "FireBurn1" }.Select(Clip).ToArray();

        }

        static Menu[] MenuPrefabs()
        {
            // ChallengeMenu gets Gold and BtnBack followed by four buttons for each of six
            // challenges, 26 in all, laid out in ten columns. Every menu is marked as an asset
            // only after the whole list is built.
            List<Menu> menus = new List<Menu>
            {
                MainMenu(), PregameMenu(),
                LevelMenu(),
                Shop<BuyMenu>("BuyMenu", "BtnBuy"),
                Shop<SellMenu>("SellMenu", "BtnSell"),
                StoreMenu(),
                Menu<ChallengeMenu>("ChallengeMenu", new[] { "Gold", "BtnBack" }.Concat(Enumerable.Range(1, 6)
                    .SelectMany(i => new[] { "ChText" + i, "ChCount" + i, "ChCheck" + i, "BtnReward" + i })).ToArray()),
                UpgradeMenu(),
                WeaponList<WpnUpgradeMenu>("WeaponUpgradeMenu", "BtnUpgrade", "Iron"),
                Menu<InGameMenu>("InGameMenu", 0.45f, 0.05f, "ItemMeat", "ItemDager", "AddLife", "Pause", "Weapons", "ItemGold"),
                Menu<PauseMenu>("PauseMenu", 0.45f, 0.33f, "Resume", "WatchVideo", "Exit"),
                WeaponList<WeaponsMenu>("WeaponsMenu"),
                Menu<WatchVideoMenu>("WatchVideoMenu", 0.45f, 0.4f, "Resume", "WatchVideoBtn"),
                Menu<HintMessage>("HintMessage", 0.45f, 0.12f, "HintImage", "HintTitle", "HintText", "Close"),
            };
            foreach (Menu menu in menus)
                Asset(menu.gameObject);
            return menus.ToArray();
        }

        //a pickup of one kind: a small solid box to lie on the ground and a larger trigger the hero walks into
        static Pickup Pickup(string item, int price, GameObject message)
        {
            Pickup pickup = Make<Pickup>("Pickup-" + item);
            pickup.ItemName = item;
            pickup.Title = item;
            pickup.Info = "Found on the way.";
            pickup.ItemIcon = Tex("Icon-" + item);
            pickup.Price = price;
            // MaxCount is 6 for Gold and 1 for every other item.
            pickup.MaxCount = item == "Gold" ? 6 : 1;
            pickup.MsgPrefab = message;
            pickup.PickParticle1 = content.HealParticle1;
            pickup.gameObject.AddComponent<Rigidbody>();
            Box(pickup.gameObject, new Vector3(0, 0.25f, 0), 0.5f * Vector3.one, false);
            Box(pickup.gameObject, new Vector3(0, 0.5f, 0), 1.2f * Vector3.one, true);
            return pickup;
        }

        static MainMenu MainMenu()
        {
            MainMenu menu = Menu<MainMenu>("MainMenu", "Gold", "BtnStory", "BtnChallenges", "BtnStore", "BtnCombat",
                "BtnAdplay", "BtnSettings", "BtnTest", "BtnAds1", "BtnCmnt", "BtnExit");
            menu.AdsImages = new[] { Tex("AdBanner1"), Tex("AdBanner2"), Tex("AdBanner3") };
            return menu;
        }

        static PregameMenu PregameMenu()
        {
            return Menu<PregameMenu>("PregameMenu", "Gold", "BtnStart", "BtnBuy", "BtnSell", "BtnUpgrade", "BtnUpgradeWpn",
                "BtnStore", "BtnAdplay", "BtnBack");
        }

        static LevelMenu LevelMenu()
        {
            LevelMenu menu = Menu<LevelMenu>("LevelMenu", "Gold", "BtnBack", "BtnStore", "BtnAdplay", "BtnPrevius", "BtnNext",
                "Level1", "Level2", "Level3", "Level4");
            menu.LockLevel1 = Tex("LockLevel");
            return menu;
        }

        //four upgrade tracks of three levels each
        static UpgradeMenu UpgradeMenu()
        {
            // The menu has seventeen buttons: five controls, then three levels each for Health,
            // FistChain, WpnChain and HeavyAttack, named like Health1.
            UpgradeMenu menu = Menu<UpgradeMenu>("UpgradeMenu", new[] { "BtnBack", "BtnUpgrade", "UpgradeInfo", "Price", "Scroll" }
                .Concat(new[] { "Health", "FistChain", "WpnChain", "HeavyAttack" }
                .SelectMany(t => new[] { t + "1", t + "2", t + "3" })).ToArray());
            menu.ActiveImg1 = Tex("UpgradeActive");
            menu.ActiveSelectedImg1 = Tex("UpgradeActiveSelected");
            menu.InactiveImg1 = Tex("UpgradeInactive");
            menu.InactiveSelectedImg1 = Tex("UpgradeInactiveSelected");
            return menu;
        }

        //the store counts down its video offer in the Price5 label, which starts at 2
        static StoreMenu StoreMenu()
        {
            StoreMenu menu = Menu<StoreMenu>("StoreMenu", "Gold", "BtnBack", "BtnAdplay", "BtnBuy1", "BtnBuy2", "BtnBuy3",
                "BtnBuy4", "BtnBuy5", "Price5");
            // Price5 is the child button that Menu created under that name.
            menu.transform.Find("Price5").GetComponent<Button>().Text = "2";
            return menu;
        }

        //the buy and sell menus: twenty item slots and the selected item's details
        static T Shop<T>(string name, string action) where T : Menu
        {
            // The menu has 28 buttons: eight controls followed by Weapon1 to Weapon20, laid out in
            // ten columns.
            return Menu<T>(name, new[] { "Gold", "BtnBack", "BtnAdplay", action, "Weapon", "Price", "WeaponTitle", "WeaponInfo" }
                .Concat(Enumerable.Range(1, 20).Select(i => "Weapon" + i)).ToArray());
        }

        //the two weapon lists: the game itself places Weapon1..15 on the left half, the rest go on the right
        static T WeaponList<T>(string name, params string[] more) where T : Menu
        {
            // At x = 0.54 the grid fits 5 columns. The LevelBar goes through Place, which gives it
            // the same 0.08 by 0.06 scale and three background textures as a button.
            T menu = Menu<T>(name, 0.54f, 0.47f, new[] { "Weapon", "WeaponTitle", "WeaponInfo", "Resume" }.Concat(more).ToArray());
            LevelBar level = Make<LevelBar>("Level", menu.transform);
            Place(level, 0.54f, 0.68f);
            level.Image = Tex("LevelFill");
            for (int i = 1; i <= 15; i++)
                Place(Make<Button>("Weapon" + i, menu.transform), 0.1f, 0.1f);
            return menu;
        }

        static T Menu<T>(string name, params string[] buttons) where T : Menu
        {
            // Defaults the grid to start at (0.06, 0.08), which fits ten columns.
            return Menu<T>(name, 0.06f, 0.08f, buttons);
        }

        //a menu object with one child button for each name, laid out in a grid from x, y
        static T Menu<T>(string name, float x, float y, params string[] buttons) where T : Menu
        {
            T menu = Make<T>(name);
            for (int i = 0; i < buttons.Length; i++)
            {
                // Columns fill the space to the right of x at 0.09 each, so x must stay below 0.91
                // for at least one column to fit. Cells are 0.09 wide and 0.07 tall, leaving 0.01
                // between buttons. For x = 0.45 there are 6 columns, so the ninth button, i = 8,
                // lands at x 0.63 and one row down.
                int column = (int)((1f - x) / 0.09f);
                Place(Make<Button>(buttons[i], menu.transform), x + 0.09f * (i % column), y + 0.07f * (i / column));
            }
            return menu;
        }

        static void Place(Button button, float x, float y)
        {
            // Position and scale are fractions of the screen, which Driver.Click multiplies by the
            // screen size to find the button's centre. The three backgrounds are named after the
            // button: the plain name, then the name with " selected" and with " pressed".
            button.transform.position = new Vector3(x, y, 0);
            button.transform.localScale = new Vector3(0.08f, 0.06f, 1);
            button.Background = Tex(button.name);
            button.BackgroundSelected = Tex(button.name + " selected");
            button.BackgroundClicked = Tex(button.name + " pressed");
        }

        //an AnimationPack with placeholder clips of these names
        static AnimationPack Clips(GameObject owner, params string[] names)
        {
            AnimationPack pack = owner.AddComponent<AnimationPack>();
            // Each clip carries only its name.
            pack.Clips = names.Select(n => new AnimationClip { name = n }).ToArray();
            return pack;
        }

        /// <summary>
        /// Makes a named object, parented only when a parent is given.
        /// </summary>
        static GameObject Make(string name, Transform parent = null)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent;
            return go;
        }

        /// <summary>
        /// Adds one component of type T to a new object and returns the component.
        /// </summary>
        static T Make<T>(string name, Transform parent = null) where T : Component
        {
            return Make(name, parent).AddComponent<T>();
        }

        //an empty prefab: particles, decals and effects have no art here
        static GameObject Prefab(string name)
        {
            GameObject go = Make(name);
            Asset(go);
            return go;
        }

        static void Asset(GameObject go)
        {
            Host.MarkAsset(go);
        }

        static Collider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
        {
            // Each call adds another Collider, so an object boxed twice, such as a pickup, holds
            // two colliders.
            Collider box = go.AddComponent<Collider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        static Texture Tex(string name)
        {
            // Each call makes a new Texture, even for a name that was used before.
            return new Texture { name = name };
        }

        static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }
    }
}
