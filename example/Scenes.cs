/*
 * Builds the two scenes in code. Menu creates the camera, the service objects, the GameManager and
 * the menu panels and controls. Game creates item prefabs, the HUD, the player with camera and
 * weapons, the raft, island and sea, the enemies and the canvas controls. Objects come from Obj,
 * components from Add, and Set fills fields by name, private ones included, turning object arrays
 * into typed arrays. References between objects are set last, once all their targets exist.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using CnControls;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The menu (0) and the game (1), built in code as the engine would load them from scene files: every
/// object, its components and their fields, and each control wired to its handler.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// All panels except PanelMenu start inactive. The GameManager gets its references in one Set
    /// at the end, because the panels and controls it points to must exist first.
    /// </summary>
    public static void Menu()
    {
        // The MainCamera tag lets Camera.main, which needs an enabled camera with that tag, find
        // this one.
        GameObject camera = Obj("Main Camera", tag: "MainCamera");
        Add<Camera>(camera);
        Add<AudioSource>(camera);
        Add<AdsManager>(Obj("AdsManager"));
        Add<Analytics>(Obj("Analytics"), ("propertyID", "RAFT-ANALYTICS-ID"));
        GameManager manager = Add<GameManager>(Obj("GameManager"));

        GameObject canvas = Obj("Canvas");
        GameObject menu = Obj("PanelMenu", canvas);
        // NewGame and LoadGame both call ButtonPush and differ only by the argument, 0 or 1; in
        // the same way Present and PresentNo pass false to ButtonPresent and PresentYes passes
        // true.
        Control<Button>("NewGame", menu, manager, "ButtonPush", 0);
        Button load = Control<Button>("LoadGame", menu, manager, "ButtonPush", 1);
        Control<Button>("Quit", menu, manager, "ButtonQuit");
        Button present = Control<Button>("Present", menu, manager, "ButtonPresent", false);
        Button help = Control<Button>("Help", menu, manager, "ButtonHelp");
        Button rate = Control<Button>("Rate", menu, manager, "ButtonRate");
        Button vk = Control<Button>("VK", menu, manager, "ButtonVK");
        Button youtube = Control<Button>("YouTube", menu, manager, "ButtonYoutube", "https://video.example/channel");
        Control<Button>("Privacy", menu, manager, "ButtonPrivacy", "https://privacy.example/raft");
        Button game60 = Control<Button>("Game60S", menu, manager, "ButtonGameOnPlay", "com.survival.sixtyseconds");
        Button gameRtsm = Control<Button>("GameRTSM", menu, manager, "ButtonGameOnPlay", "com.survival.parsecs");
        InputField inputName = Add<InputField>(Obj("InputName", menu));
        Control<Button>("NameOK", menu, manager, "ButtonInputOK");
        Toggle tutorial = Control<Toggle>("ToggleTutorial", menu, manager, "ToggleTutorial");

        GameObject panelLoad = Obj("PanelLoad", canvas, active: false);
        Text loadingText = Label("LoadingText", panelLoad);
        GameObject panelPresent = Obj("PanelPresent", canvas, active: false);
        Control<Button>("PresentYes", panelPresent, manager, "ButtonPresent", true);
        Control<Button>("PresentNo", panelPresent, manager, "ButtonPresent", false);
        GameObject panelNotification = Obj("PanelPresentNotification", canvas, active: false);
        Label("NotificationText", panelNotification, "Thank you! A present waits for you in the next game.");
        Control<Button>("NotificationOK", panelNotification, manager, "ButtonPanelPresentNotification", false);
        GameObject panelOverride = Obj("PanelOverrideConfirm", canvas, active: false);
        Label("OverrideText", panelOverride, "A saved game exists. Start a new one?");
        Control<Button>("Confirm", panelOverride, manager, "ButtonConfirmOverride");
        Control<Button>("Cancel", panelOverride, manager, "ButtonCancelOverride");
        GameObject panelGdpr = Obj("PanelGDPR", canvas, active: false);

        // Each name must match a field of GameManager or one of its base classes exactly, spelling
        // included, since Set looks fields up by name. Some controls go in as their GameObject and
        // others, such as load and tutorial, as the component itself.
        Set(manager, ("panelMenu", menu), ("panelLoad", panelLoad), ("panelPresent", panelPresent),
            ("panelPresentNotification", panelNotification), ("panelOverrideConfirm", panelOverride), ("panelGDPR", panelGdpr),
            ("buttonRate", rate.gameObject), ("buttonVK", vk.gameObject), ("buttonHelp", help.gameObject),
            ("buttonPresent", present.gameObject), ("buttomYoutube", youtube.gameObject), ("button60S", game60.gameObject),
            ("buttonRTSM", gameRtsm.gameObject), ("loadingText", loadingText), ("toggleTutorial", tutorial),
            ("buttonLoadGame", load), ("inputName", inputName), ("loadingMaxValue", 100), ("valuePerSecond", 10));
    }

    public static void Game()
    {
        // Item prefabs: an item's itemID is its index in this list.
        GameObject plank = Item(0, "Plank", 0.6f, 0.1f, 0.3f);
        GameObject leaves = Item(1, "Leaves", 0.3f, 0.3f, 0.3f);
        GameObject water = Item(2, "Water", 0.3f, 0.3f, 0.3f);
        GameObject fish = Item(3, "Fish", 0.3f, 0.3f, 0.3f);
        GameObject meat = Item(4, "Meat", 0.3f, 0.3f, 0.3f);
        // A kinematic Rigidbody is not moved by physics. The Loot entries become a typed array on
        // DropOnDestroy's _loot: three planks and two leaves.
        GameObject palm = Item(5, "Palm", 0.6f, 3f, 0.6f, kinematic: true);
        Add<DropOnDestroy>(palm, ("_loot", new object[] { Loot(typeof(DropOnDestroy), plank, 3), Loot(typeof(DropOnDestroy), leaves, 2) }));
        GameObject bed = Item(6, "Bed", 1f, 1.65f, 2f, "Bed", true);
        Add<RestTool>(bed, ("_minTimeToUse", 5f), ("_maxTimeToUse", 10f), ("_hpToRestore", 20f));
        GameObject cleaner = Item(7, "Water Cleaner", 1f, 2.4f, 1f, "Water Cleaner", true);
        // The spout is a child at local (0, 1.5, 1), given as the spawn position. _spawnItemList
        // is an int[], not an object[], so Set stores it as it is. Item 2 is Water; the cooking
        // station below spawns item 3, Fish.
        Add<WaterFilterTool>(cleaner, ("_minTimeToUse", 10f), ("_maxTimeToUse", 20f),
            ("_spawnPosition", Obj("Spout", cleaner, 0f, 1.5f, 1f).transform), ("_spawnItemList", new[] { 2 }));
        GameObject station = Item(8, "Cooking Station", 1f, 2f, 1f, "Cooking Station", true);
        Add<CookingStationTool>(station, ("_minTimeToUse", 10f), ("_maxTimeToUse", 20f),
            ("_spawnPosition", Obj("Spout", station, 0f, 1.5f, -1f).transform), ("_spawnItemList", new[] { 3 }));
        GameObject floatingPlank = Floating(plank);
        GameObject floatingLeaves = Floating(leaves);

        GameObject presentPrefab = Obj("Present").AsPrefab();
        ChristmassPresent gift = Add<ChristmassPresent>(presentPrefab, ("minQuantity", 1), ("maxQuantity", 3),
            ("itemsList", new object[] { plank, leaves, water, fish }));
        Control<Button>("OpenPresent", presentPrefab, gift, "GetPresent");

        GameObject inventory = Obj("Ultimate Inventory Pro");
        // The order must follow the itemIDs given above, 0 to 8, because UI_Inventory.PickupItem
        // names an item by allItems[itemID]. UI_Inventory shares this object because PickupItem
        // reads the list with GetComponent, and UI_Item.Awake finds the object by this exact name.
        Add<UI_ItemsList>(inventory, ("allItems", new object[] { plank, leaves, water, fish, meat, palm, bed, cleaner, station }));
        UI_Inventory uiInventory = Add<UI_Inventory>(inventory);
        SaveSystem saveSystem = Add<SaveSystem>(Obj("SaveSystem"));

        // The HUD.
        GameObject canvas = Obj("Canvas");
        // Show reads this HUD by name: images whose names start with Bar, plus TimerUse, as fill
        // bars, and MyButton's sprite and the Use object as on-screen controls.
        GameObject panelAll = Obj("PanelAll", canvas);
        Image barHealth = Add<Image>(Obj("BarHealth", panelAll));
        Image barHunger = Add<Image>(Obj("BarHunger", panelAll));
        Image barThirst = Add<Image>(Obj("BarThirst", panelAll));
        GameObject hotbar = Obj("Hotbar", panelAll);
        Image actionButton = Add<Image>(Obj("MyButton", hotbar));
        GameObject buttonUse = Obj("Use", hotbar);
        Text textUse = Label("UseText", buttonUse);
        Image timerUse = Add<Image>(Obj("TimerUse", hotbar));
        GameObject panelLeft = Obj("PanelLeft", canvas);
        // Joystick has no components; the walk command only checks that an object with this name
        // is found.
        Obj("Joystick", panelLeft);
        // At Sensivity 1 a turn amount reaches the Mouse X axis unchanged; at 2 it would be
        // doubled.
        Touchpad touchpad = Add<Touchpad>(Obj("Touchpad", panelLeft), ("Sensivity", 1f));
        GameObject panelInventory = Obj("PanelInventory", canvas, active: false);
        Set(uiInventory, ("panelInventory", panelInventory), ("textItems", Label("InventoryText", panelInventory)));
        GameObject panelOptions = Obj("PanelOptions", canvas, active: false);
        Text textSensivity = Label("TextSensivity", panelOptions);
        GameObject panelBack = Obj("PanelBackToMenu", canvas, active: false);
        Label("BackText", panelBack, "Back to the menu?");
        GameObject panelDie = Obj("PanelDie", canvas, active: false);
        Label("DieText", panelDie, "You died!");
        GameObject panelCraft = Obj("PanelCraft", canvas, active: false);
        GameObject panelTutorial = Obj("PanelTutorial", canvas, active: false);
        Text tutorialMessage = Label("TutorialMessage", panelTutorial);
        GameObject seaSounds = Obj("SeaSounds");
        Add<AudioSource>(seaSounds);

        // The player, the camera and the four weapons.
        GameObject player = Obj("Player", null, 1f, 1f, 1f, "Player");
        Add<Rigidbody>(player, ("isKinematic", true));
        Add<CapsuleCollider>(player, ("radius", 0.4f), ("height", 2f));
        Animator animator = Add<Animator>(player);
        Add<FirstPersonController>(player);
        Add<PlayerStats>(player, ("barHealth", barHealth), ("barHunger", barHunger), ("barThirst", barThirst), ("panelDie", panelDie));
        // The camera sits 0.6 above the player's centre and is also tagged MainCamera, so in this
        // scene Camera.main and Show's crosshair ray start here.
        GameObject fpsCam = Obj("FirstPersonCharacter", player, 0f, 0.6f, 0f, "MainCamera");
        Camera camera = Add<Camera>(fpsCam);
        Add<ActivateTool>(fpsCam, ("_buttonUse", buttonUse), ("_textUse", textUse), ("_timerUse", timerUse));
        GameObject hook = Weapon("Hook", fpsCam, "Hook", 0.3f);
        Add<CollectHook>(hook);
        Add<HookFly>(hook, ("startPoint", hook.transform.parent.gameObject), ("playerAnimator", animator));
        GameObject spear = Weapon("Spear", fpsCam, "Spear", 0.2f);
        Add<SpearAttack>(spear, ("startPoint", spear.transform.parent.gameObject), ("playerAnimator", animator));
        // Only the hook starts active. The spear is switched off here and the axe and hammer are
        // created inactive, which matches the HookIcon sprite the action button gets below.
        spear.SetActive(false);
        GameObject axe = Obj("Axe", fpsCam, 0.3f, -0.2f, 0.6f, active: false);
        Add<AudioSource>(axe);
        Add<AxeDestroy>(axe);
        GameObject hammer = Obj("Hammer", fpsCam, 0.3f, -0.2f, 0.6f, active: false);
        Add<HammerCraft>(hammer);
        GameObject craftPoint = Obj("CraftPoint", fpsCam, 0f, -0.6f, 2.5f);

        // The world: the raft, the sand island with its palms, the sea and its zones.
        Box(Obj("Raft", null, 0f, -0.1f, 0f), 8f, 0.2f, 8f);
        GameObject sand = Obj("Sand", null, 7f, -0.1f, 0f);
        Box(sand, 6f, 0.2f, 8f);
        Add<ItemDestroyerSand>(sand);
        Place(palm, 5.5f, 1.5f, 1f);
        Add<ItemGrower>(Place(palm, 5.5f, 1.5f, -1.5f));
        Place(bed, -0.3f, 0.825f, 1f);
        Place(cleaner, 2.3f, 0.44f, -1f);
        Place(station, -0.3f, 0.77f, -1f);
        // A third filter stands on the island; its name is changed after Place, which gives every
        // copy the prefab's name.
        Place(cleaner, 7f, 0.44f, -3f).name = "Island Filter";
        GameObject sea = Obj("Water", null, 0f, -0.75f, 30f, "Water");
        // The sea trigger is 200 wide and 51 deep, centred at z = 30, so it covers z 4.5 to 55.5,
        // just past the raft's far edge at z = 4. The Stop box at z = 5 and the Border at z = −50
        // are triggers too.
        Box(sea, 200f, 2.5f, 51f, true);
        Add<WaterColliderController>(sea);
        Box(Obj("Stop", null, 0f, 0f, 5f, "Stop"), 8f, 2f, 1f, true);
        Box(Obj("Border", null, 0f, 0f, -50f, "Border"), 200f, 2f, 2f, true);
        GameObject floating = Obj("FloatingItems");
        // MovingtItems is a non-public nested type, so it is reached by reflection and filled
        // through Struct; each entry pairs a floating prefab with a quantity.
        Type moving = typeof(GeneratorItemsMove).GetNestedType("MovingtItems", BindingFlags.NonPublic);
        Add<GeneratorItemsMove>(floating, ("movingItems", new object[] {
            Struct(moving, ("item", floatingPlank), ("quantity", 10)), Struct(moving, ("item", floatingLeaves), ("quantity", 5)) }));

        // The enemies.
        GameObject shark = Enemy<SharkAudioController, SharkAnimationController, SharkMovement, SharkStateMachine>("Shark", 10f, 0f, 0.5f, 3f);
        Set(shark.GetComponent<SharkMovement>(), ("_loot", new object[] { Loot(typeof(SharkMovement), meat, 2) }));
        GameObject whale = Enemy<WhaleAudioController, WhaleAnimationController, WhaleMovement, WhaleStateMachine>("Whale", -10f, -1f, 1f, 6f);
        Set(whale.GetComponent<WhaleMovement>(), ("_loot", new object[] { Loot(typeof(WhaleMovement), meat, 4) }));
        Add<GeneratorEnemies>(Obj("Enemies"), ("_enemies", new object[] { shark, whale }));

        // Presents and starting resources.
        GameObject present = Place(presentPrefab, -2f, 0.3f, -2.5f);
        present.SetActive(false);
        Add<ChristmassPresentSpawner>(Obj("PresentSpawner"), ("spawnPos", Obj("PresentSpawn", null, -2f, 0.3f, -2.5f).transform),
            ("present", presentPrefab));
        Add<ResourceGiver>(Obj("ResourceGiver"), ("item", new object[] { plank, leaves }), ("quantity", 2));

        // The canvas and its controls, wired as the scene file wires them.
        GameObject tutorialObject = Obj("TutorialManager", active: false);
        TutorialManager tutorial = Add<TutorialManager>(tutorialObject, ("panelTutorial", panelTutorial), ("tutorialMessage", tutorialMessage));
        Control<Button>("TutorialOK", panelTutorial, tutorial, "OnOK");
        GameCanvas gameCanvas = Add<GameCanvas>(canvas);
        Control<Button>("Inventory", panelAll, gameCanvas, "ButtonInventory");
        Control<Button>("Options", panelAll, gameCanvas, "ButtonOptionsOpenClose");
        Control<Button>("Menu", panelAll, gameCanvas, "ButtonBackToMenu");
        Control<Button>("CloseInventory", panelInventory, gameCanvas, "ButtonInventory");
        PanelWeapon panelWeapon = Add<PanelWeapon>(Obj("PanelWeapon", panelInventory), ("_imageButtonAction", actionButton));
        Type buttons = typeof(PanelWeapon.WeaponButtons);
        // The order of these entries is the index each Take button passes to ButtonTakeWeapon: 0
        // hook, 1 spear, 2 axe, 3 hammer. Each Sprite has only a name set, which Show prints for
        // MyButton.
        Set(panelWeapon, ("_weaponButtons", new object[] {
            Struct(buttons, ("weaponGameObject", hook), ("spriteButton", new Sprite { name = "HookIcon" })),
            Struct(buttons, ("weaponGameObject", spear), ("spriteButton", new Sprite { name = "SpearIcon" })),
            Struct(buttons, ("weaponGameObject", axe), ("spriteButton", new Sprite { name = "AxeIcon" })),
            Struct(buttons, ("weaponGameObject", hammer), ("spriteButton", new Sprite { name = "HammerIcon" })) }));
        Control<Button>("TakeHook", panelWeapon.gameObject, panelWeapon, "ButtonTakeWeapon", 0);
        Control<Button>("TakeSpear", panelWeapon.gameObject, panelWeapon, "ButtonTakeWeapon", 1);
        Control<Button>("TakeAxe", panelWeapon.gameObject, panelWeapon, "ButtonTakeWeapon", 2);
        Control<Button>("TakeHammer", panelWeapon.gameObject, panelWeapon, "ButtonTakeWeapon", 3);
        actionButton.sprite = new Sprite { name = "HookIcon" };
        Slider slider = Control<Slider>("SliderLookSensivity", panelOptions, gameCanvas, "SliderSensitivityChange");
        Set(slider, ("minValue", 0.1f), ("maxValue", 5f));
        Toggle toggleSea = Control<Toggle>("ToggleSeaSounds", panelOptions, gameCanvas, "ToggleSeaSounds");
        toggleSea.isOn = true;
        Control<Button>("CloseOptions", panelOptions, gameCanvas, "ButtonOptionsOpenClose");
        Control<Button>("ConfirmBack", panelBack, gameCanvas, "ButtonConfirmBack");
        Control<Button>("CancelBack", panelBack, gameCanvas, "ButtonCancelBack");
        Control<Button>("Revive", panelDie, gameCanvas, "ButtonEndGameRevive");
        // This button calls a RewardVideo on its own object, so it is wired in two steps, after
        // that component exists, and without an argument.
        Button rewarded = Add<Button>(Obj("ReviveRewarded", panelDie));
        Set(rewarded, ("target", Add<RewardVideo>(rewarded.gameObject)), ("method", "OnRewardClicked"));
        Control<Button>("DieMenu", panelDie, gameCanvas, "ButtonEndGameBack");
        Control<Button>("DieRate", panelDie, gameCanvas, "ButtonRate");
        Control<Button>("RotateLeft", panelCraft, gameCanvas, "ButtonRotateCraftedObject", -45f);
        Control<Button>("RotateRight", panelCraft, gameCanvas, "ButtonRotateCraftedObject", 45f);
        Control<Button>("Place", panelCraft, gameCanvas, "ButtonPlace");
        // GameCanvas is filled last, once every object it refers to exists; fpsCam is the Camera
        // component and seaSounds the AudioSource on SeaSounds.
        Set(gameCanvas, ("player", player), ("panelBackToMenu", panelBack), ("panelAll", panelAll), ("panelOptions", panelOptions),
            ("panelLeft", panelLeft), ("panelDie", panelDie), ("panelCraft", panelCraft), ("present", present),
            ("objectsOnScene", floating), ("tutorialManager", tutorialObject), ("panelTutorial", panelTutorial), ("hotbar", hotbar),
            ("uiInventory", uiInventory), ("touchPad", touchpad), ("textSensivity", textSensivity), ("sliderLookSensivity", slider),
            ("craftItems", new object[] { bed }), ("craftPoint", craftPoint), ("fpsCam", camera),
            ("seaSounds", seaSounds.GetComponent<AudioSource>()), ("toggleSeaSounds", toggleSea));
    }

    /// <summary>
    /// With worldPositionStays false, x, y and z stay local to the parent; active is applied last,
    /// after the tag, parent and position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Copies a prefab to a world position with no rotation and gives the copy the prefab's exact
    /// name, so GameObject.Find and Show's name filters match it.
    /// </summary>
    static GameObject Place(GameObject prefab, float x, float y, float z)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
        go.name = prefab.name;
        return go;
    }

    static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component, new()
    {
        return Set(go.AddComponent<T>(), fields);
    }

    /// <summary>
    /// Sets fields by name, private serialized ones too, as a scene file does.
    /// </summary>
    static T Set<T>(T target, params (string, object)[] fields)
    {
        foreach ((string name, object value) in fields)
        {
            FieldInfo field = null;
            // The loop walks from the runtime type up through its base classes, because GetField
            // with NonPublic does not return private fields declared on a base class. A name that
            // no class in the chain declares carries the loop past object to a null type, and then
            // it throws.
            for (Type t = target.GetType(); field == null; t = t.BaseType)
                field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object fit = value;
            // An object[] becomes an array of the field's element type: Loot values become a Loot
            // array, prefabs a GameObject array. Array.Copy casts each element, so every item must
            // be of that type and the field must be an array.
            if (value is object[] items)
            {
                Array array = Array.CreateInstance(field.FieldType.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                fit = array;
            }
            field.SetValue(target, fit);
        }
        return target;
    }

    /// <summary>
    /// Makes a default instance of the type and fills it. The target is boxed, so SetValue changes
    /// the box itself and that same box comes back, ready for an object[] that Set turns into a
    /// typed array.
    /// </summary>
    static object Struct(Type type, params (string, object)[] fields)
    {
        return Set(Activator.CreateInstance(type), fields);
    }

    static object Loot(Type owner, GameObject item, int quantity)
    {
        // The owner must declare a public nested type named Loot with item and quantity fields;
        // GetNestedType without binding flags finds public nested types only.
        return Struct(owner.GetNestedType("Loot"), ("item", item), ("quantity", quantity));
    }

    static T Control<T>(string name, GameObject parent, UnityEngine.Object target, string method, object argument = null) where T : Selectable, new()
    {
        // Stores on the control the object to call, the method name and an argument that may be
        // null; Set finds these fields on T or any of its base classes.
        return Add<T>(Obj(name, parent), ("target", target), ("method", method), ("argument", argument));
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // Labels default to empty text, and Show's texts line lists only labels whose text is not
        // empty.
        return Add<Text>(Obj(name, parent), ("text", text));
    }

    static void Box(GameObject go, float x, float y, float z, bool trigger = false)
    {
        Add<BoxCollider>(go, ("size", new Vector3(x, y, z)), ("isTrigger", trigger));
    }

    static GameObject Item(int id, string name, float x, float y, float z, string tag = "Untagged", bool kinematic = false)
    {
        GameObject go = Obj(name, tag: tag).AsPrefab();
        Add<UI_Item>(go, ("itemID", id));
        Add<Rigidbody>(go, ("isKinematic", kinematic));
        Box(go, x, y, z);
        return go;
    }

    /// <summary>
    /// A floating copy of an item: it drifts, with a trigger box tall enough to meet the hook.
    /// </summary>
    static GameObject Floating(GameObject item)
    {
        GameObject go = Obj("Floating " + item.name).AsPrefab();
        // The floating copy takes the same itemID as its item, so picking it up counts as that
        // item; its ItemMove is what Show counts as floating.
        Add<UI_Item>(go, ("itemID", item.GetComponent<UI_Item>().itemID));
        Add<ItemMove>(go);
        Add<Rigidbody>(go, ("isKinematic", true));
        Box(go, 1f, 1.2f, 1f, true);
        return go;
    }

    /// <summary>
    /// A hand-held weapon at its start point, ahead of the camera and turned so that its right axis
    /// points forward, the way HookFly and SpearAttack throw.
    /// </summary>
    static GameObject Weapon(string name, GameObject camera, string tag, float size)
    {
        GameObject point = Obj(name + "Point", camera, 0.3f, -0.1f, 0.9f);
        point.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        GameObject weapon = Obj(name, point, tag: tag);
        Add<Rigidbody>(weapon, ("isKinematic", true));
        // The collider starts disabled; Weapon returns the weapon object, not its point.
        Add<BoxCollider>(weapon, ("size", new Vector3(size, size, size))).enabled = false;
        Add<AudioSource>(weapon);
        return weapon;
    }

    static GameObject Enemy<TAudio, TAnimation, TMovement, TState>(string name, float x, float y, float radius, float height)
        where TAudio : Component, new() where TAnimation : Component, new() where TMovement : Component, new() where TState : Component, new()
    {
        // Every enemy starts at z = 10; x and y come from the caller.
        GameObject enemy = Obj(name, null, x, y, 10f);
        Add<Animator>(enemy);
        Add<AudioSource>(enemy);
        Add<CapsuleCollider>(enemy, ("radius", radius), ("height", height));
        Add<TAudio>(enemy, ("_clipAttack", new AudioClip { name = "attack" }), ("_clipReceiveDamage", new AudioClip { name = "hurt" }),
            ("_clipDie", new AudioClip { name = "die" }));
        Add<TAnimation>(enemy);
        Add<TMovement>(enemy);
        Add<TState>(enemy);
        return enemy;
    }
}
