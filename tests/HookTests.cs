/*
 * Throws the hook with MyButton and checks that a floating item brought near it is destroyed and
 * adds a plank to the inventory, while the item prefabs stay alive.
 */
using UnityEngine;
using Xunit;

public class HookTests : Play
{
    [Fact]
    public void HookedItemGoesIntoTheInventoryWhileLootPrefabsStay()
    {
        NewGame("press MyButton", "wait 1");
        Transform hook = Find<HookFly>().transform;
        Assert.Null(hook.parent);
        Assert.True(hook.GetComponent<Rigidbody>().isKinematic);
        Assert.True(hook.position.z > 4.5f);

        ItemMove item = Object.FindObjectsOfType<ItemMove>()[0];
        item.transform.position = hook.position + new Vector3(0f, -0.2f, 1.5f);
        Do("wait 1");
        Assert.False(item);
        Assert.Equal("Plank x3, Leaves x2", Inventory);
        GameObject[] prefabs = Find<UI_ItemsList>().allItems;
        Assert.True(prefabs[0] && prefabs[1]);

        // A second press brings the hook back under HookPoint, and an item near there is still
        // caught.
        Do("press MyButton");
        Assert.Equal("HookPoint", hook.parent.name);

        item = Object.FindObjectsOfType<ItemMove>()[0];
        item.transform.position = new Vector3(0f, 0.2f, 6.5f);
        Do("wait 1");
        Assert.False(item);
        Assert.Equal("Plank x4, Leaves x2", Inventory);
    }
}
