/*
 * Each test starts a new game through Play, drives it with the same commands a player would use,
 * then checks scene objects, the captured console output and private fields read or written by
 * reflection. Take and Use wrap the command sequences for picking up a weapon and for working a
 * tool, and Items totals the inventory. Timings rely on the fixed random seed and on each "wait"
 * advancing the game by that many seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    /// <summary>
    /// Opens the inventory, clicks the button named "Take" plus the weapon, closes the inventory,
    /// then returns the scene object with the weapon's own name; for example, "Axe" clicks TakeAxe
    /// and returns the Axe object.
    /// </summary>
    static GameObject Take(string weapon)
    {
        Do("click Inventory", "click Take" + weapon, "click CloseInventory");
        return Obj(weapon);
    }

    /// <summary>
    /// Adds up the counts in the private _items dictionary, so it gives the total number of items,
    /// not the number of kinds.
    /// </summary>
    static int Items
    {
        get { return ((Dictionary<int, int>)Get(Find<UI_Inventory>(), "_items")).Values.Sum(); }
    }

    [Fact]
    public void AxeChopsAGrownItemInReachButNotAFloatingOrGrowingOne()
    {
        NewGame();
        GameObject axe = Take("Axe");
        GameObject palm = Obj("Palm");
        // The floating item is put in view before turning; after the press, both it and the palm
        // still exist and the axe stays silent.
        Transform floating = Find<ItemMove>().transform;
        floating.position = new Vector3(3f, 1.6f, 1f);
        Do("turn 90", "press MyButton");
        Assert.True(floating && palm);
        Assert.False(axe.GetComponent<AudioSource>().isPlaying);

        Transform player = Find<PlayerStats>().transform;
        floating.position = new Vector3(3f, 1.6f, 30f);
        // At this spot the palm survives the press, but one step over at Vector3.one it is chopped
        // and yields four planks and four leaves.
        player.position = new Vector3(0f, 1f, 1f);
        Do("press MyButton");
        Assert.True(palm);
        player.position = Vector3.one;
        Do("press MyButton");
        Assert.True(axe.GetComponent<AudioSource>().isPlaying);
        Assert.False(palm);
        Assert.Equal("Plank x4, Leaves x4", Inventory);

        player.position = new Vector3(1f, 1f, -1.5f);
        Do("press MyButton");
        // The press here leaves a new Palm that the camera ray hits within 5 units, yet its
        // UI_Item is disabled and the inventory stays unchanged.
        GameObject growing = Obj("Palm");
        Transform eye = Camera.main.transform;
        Assert.True(Physics.Raycast(eye.position, eye.forward, out RaycastHit hit, 5f) && hit.collider.gameObject == growing);
        Assert.False(growing.GetComponent<UI_Item>().enabled);
        Assert.Equal("Plank x4, Leaves x4", Inventory);
    }

    [Fact]
    public void HammerCraftsABedThatRotatesAndIsPlacedAtItsHeight()
    {
        NewGame();
        Take("Hammer");
        Vector3 point = Obj("CraftPoint").transform.position;
        Do("press MyButton");
        Transform bed = Obj("Bed(Clone)").transform;
        // Only x and z are checked against CraftPoint, to three decimal places, because the height
        // is set when the bed is placed.
        Assert.Equal(point.x, bed.position.x, 3);
        Assert.Equal(point.z, bed.position.z, 3);
        Assert.NotNull(Obj("PanelCraft"));
        Assert.Null(Obj("PanelAll"));

        Do("click RotateRight");
        // One RotateRight click gives a 45 degree turn.
        Assert.Equal(45f, bed.eulerAngles.y, 3);
        // Records how much output exists so far, so the checks below see only the text written
        // after Q.
        int shown = Out.ToString().Length;
        Do("key Q");
        Assert.Equal(0.825f, bed.position.y, 3);
        Assert.Null(Obj("PanelCraft"));
        Assert.NotNull(Obj("PanelAll"));
        string log = Out.ToString().Substring(shown);
        Assert.Contains("showInter", log);
        Assert.Contains("title=ShowAds option=Bed built", log);
    }

    [Fact]
    public void ToolsShowTheirLabelOrTheRingWhileBusyAndRestFilterOrCook()
    {
        NewGame();
        PlayerStats stats = Find<PlayerStats>();
        stats.ReceiveDamage(50f);
        Use("Bed", "turn -90", "HAVE REST + 20HP", null);
        // After 50 damage and one rest, the health bar reads 0.7.
        Assert.Equal(0.7f, stats.barHealth.fillAmount, 3);

        stats.transform.position = new Vector3(1f, 1f, -1f);
        Use("Water Cleaner", "turn 180", "FILTER WATER", "Water(Clone)");
        Use("Cooking Station", "turn 180", "COOK FOOD", "Fish(Clone)");
    }

    [Fact]
    public void OneEnemyComesAfterTheDelayAndWandersAgainOutOfTheWater()
    {
        // At 9.8 seconds no enemy is active, and by 10 seconds exactly one is.
        NewGame("wait 9.8");
        GameObject shark = SharkMovement.Instance.gameObject, whale = WhaleMovement.Instance.gameObject;
        Assert.False(shark.activeSelf || whale.activeSelf);
        Do("wait 0.2");
        Assert.NotEqual(shark.activeSelf, whale.activeSelf);
        MonoBehaviour enemy = shark.activeSelf ? SharkMovement.Instance : WhaleMovement.Instance;
        Vector3 start = enemy.transform.position;
        Do("wait 1");
        Assert.NotEqual(start, enemy.transform.position);

        // Reads the private _endPoint, then checks that moving the player away shifts the target
        // and leaves the enemy out of attack mode.
        Transform target = (Transform)Get(enemy, "_endPoint");
        Do("walk 0.8", "wait 0.1");
        Vector3 chased = target.position;
        Find<PlayerStats>().transform.position = Vector3.one;
        Do("wait 0.1");
        Assert.NotEqual(chased, target.position);
        Assert.False((bool)Get(enemy, "_isAttack"));
    }

    [Fact]
    public void SpearHitsTakeTenAndTheKillGivesMeatAndBringsAnotherEnemyLater()
    {
        NewGame("wait 10");
        Take("Spear");
        SharkMovement shark = SharkMovement.Instance;
        shark.GetComponent<IEnemy>().Respawn();
        // Zero speed keeps the shark still within reach of the spear.
        Set(shark, "_speed", 0f);
        shark.transform.position = new Vector3(1.3f, 0f, 3.5f);
        Do("press MyButton", "wait 0.3");
        Assert.Equal(90f, Get(shark, "_health"));
        Transform spear = Obj("Spear").transform;
        Assert.Equal("SpearPoint", spear.parent.name);
        Assert.Equal(spear.parent.position, spear.position);

        // Nine more hits at 10 each take health from 90 down to 0.
        for (int i = 0; i < 9; i++) Do("press MyButton", "wait 0.3");
        Assert.Equal(0f, Get(shark, "_health"));
        Assert.Equal("Plank x2, Leaves x2, Meat x2", Inventory);
        Assert.False(shark.GetComponent<Collider>().enabled);
        GameObject whale = WhaleMovement.Instance.gameObject;
        // The next enemy is still absent at 9.5 seconds after the kill and is active, with its
        // collider enabled, by 10.1 seconds.
        Do("wait 9.5");
        Assert.False(shark.GetComponent<Collider>().enabled);
        Do("wait 0.6");
        Assert.NotEqual(shark.gameObject.activeSelf, whale.activeSelf);
        Assert.True((shark.gameObject.activeSelf ? shark.gameObject : whale).GetComponent<Collider>().enabled);
    }

    [Fact]
    public void PresentSpawnsWhenNoneIsLeftAndOpensIntoItems()
    {
        NewGame();
        ChristmassPresentSpawner spawner = Find<ChristmassPresentSpawner>();
        // Waits up to 500 seconds, one second at a time, until a present appears.
        for (int i = 0; i < 500 && !spawner.spawnedObj; i++) Do("wait 1");
        Assert.Equal(spawner.spawnPos.position, spawner.spawnedObj.transform.position);
        // Fixing both delays at 3 seconds and the quantity at 1 makes the later timing and the
        // item total exact.
        spawner.minSpawnDelay = spawner.maxSpawnDelay = 3f;
        ChristmassPresent present = spawner.spawnedObj.GetComponent<ChristmassPresent>();
        present.minQuantity = present.maxQuantity = 1;
        int items = Items;
        Do("click OpenPresent", "wait 0.02");
        Assert.Equal(items + 1, Items);
        Assert.False(present);

        Do("wait 2.9");
        Assert.False(spawner.spawnedObj);
        Do("wait 0.2");
        Assert.NotNull(Obj("OpenPresent"));
    }

    [Fact]
    public void ItemFallingOnTheSandIsDestroyedButNotOnTheRaft()
    {
        NewGame();
        GameObject water = Find<UI_ItemsList>().allItems[2];
        // Two copies of the item at index 2: the one at x 7 is destroyed within a second, while
        // the one over the raft at z -2.5 survives and settles at a height of 0.15.
        GameObject sand = Object.Instantiate(water, new Vector3(7f, 1f, 0f), Quaternion.identity);
        GameObject raft = Object.Instantiate(water, new Vector3(0f, 1f, -2.5f), Quaternion.identity);
        Do("wait 1");
        Assert.False(sand);
        Assert.True(raft);
        Assert.Equal(0.15f, raft.transform.position.y, 3);
        Assert.True(Obj("Island Filter"));
    }

    /// <summary>
    /// Turns to face the tool and fixes its use time at exactly 1 second. At 0.5 seconds the Use
    /// button is hidden, the timer ring is part filled and nothing has been made yet; at 1.1
    /// seconds the button is back and the product exists. A null product means the tool makes no
    /// object.
    /// </summary>
    static void Use(string name, string turn, string label, string made)
    {
        Do(turn, "wait 0.02");
        Component tool = (Component)Obj(name).GetComponent<ITool>();
        Set(tool, "_minTimeToUse", 1f);
        Set(tool, "_maxTimeToUse", 1f);
        Assert.Equal(label, Obj("UseText").GetComponent<Text>().text);
        Assert.Null(Obj("TimerUse"));

        Do("press Use", "wait 0.5");
        Assert.Null(Obj("Use"));
        Assert.InRange(Obj("TimerUse").GetComponent<Image>().fillAmount, 0.1f, 0.9f);
        Assert.True(made == null || !Obj(made));
        Do("wait 0.6");
        Assert.NotNull(Obj("Use"));
        Assert.True(made == null || Obj(made));
    }
}
