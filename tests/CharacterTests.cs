/*
 * Drives the character, the shop and the key finder inside a loaded level. Each test loads it with
 * Level, feeds input and game events through Do, advances the Engine clock with Run or Step, and
 * asserts on the character's Rigidbody2D, scene objects, SavedData and unlocked achievements.
 * Tests that set SavedData before Level build on the reset the base constructor makes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16 to 24: the character, the shop, the key finder and the transitions.</summary>
public class CharacterTests : Play
{
    /// <summary>
    /// Writes the position straight to the transform, then runs half a second so gravity lands the
    /// character and the collision state catches up; Place(4, 3) over the one-way platform ends at
    /// y 2.5.
    /// </summary>
    static void Place(float x, float y)
    {
        CharacterManager.Instance.transform.position = new Vector3(x, y);
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Inactive clones are included, since the tests look for deactivated shots here and pick the
    /// active one with Single.
    /// </summary>
    static GameObject[] Projectiles => Engine.sceneObjects.Where(o => o.name == "item_shop_1(Clone)").ToArray();

    [Fact]
    public void TheCharacterWalksTheWayTheAxisPoints()
    {
        Level();
        Do("hold Horizontal 1");
        Engine.Run(0.5f);
        // Velocity is read with no step after the command; 6.5 a second over 0.5 s gives 3.25,
        // inside the 3 to 3.5 range asserted next.
        Assert.Equal(6.5f, Velocity.x);
        Assert.InRange(Position.x, 3f, 3.5f);
        Do("hold Horizontal -1");
        Engine.Run(0.1f);
        Assert.Equal(-6.5f, Velocity.x);
        Do("release Horizontal");
        Assert.Equal(0f, Velocity.x);
    }

    [Fact]
    public void UpASlopeTheCharacterIsSlowerAndDownItNot()
    {
        Level();
        Place(18f, 1f);
        Do("hold Horizontal 1");
        Engine.Run(0.6f);
        Assert.Equal(-30f, Find<CollisionState>().angleGround, 1);
        // Uphill the speed is 6.5 divided by 1.5, about 4.33; one Step after turning downhill the
        // full 6.5 applies again.
        Assert.Equal(6.5f / 1.5f, Velocity.x, 2);
        Assert.True(Position.y > 1.5f);
        Do("hold Horizontal -1");
        Engine.Step();
        Assert.Equal(-6.5f, Velocity.x);
    }

    [Fact]
    public void TheCharacterJumpsThenJumpsOnceInTheAirWithItsDust()
    {
        Level();
        Do("hold Jump 1");
        Assert.Equal(8f, Velocity.y);
        Engine.Run(0.35f);
        Assert.False(Object("DustEffect").activeSelf);
        Do("release Jump");
        Assert.False(Find<CollisionState>().onGround);
        // After 0.35 s the character is in the air, yet this press still gives the full 8 and
        // shows the dust, so one jump is allowed in the air; a later press in the same flight
        // leaves the speed below 8.
        Do("hold Jump 1");
        Assert.Equal(8f, Velocity.y);
        Assert.True(Object("DustEffect").activeSelf);
        Do("release Jump");
        Engine.Run(0.35f);
        Assert.False(Object("DustEffect").activeSelf);
        Do("hold Jump 1");
        Assert.True(Velocity.y < 8f);
        Do("release Jump");
        Engine.Run(2f);
        Assert.Equal(1f, Position.y, 2);
    }

    [Fact]
    public void DuckingAndJumpingOnAOneWayPlatformDropsThroughIt()
    {
        // EVENT is reached through its type, so the counter is removed before the asserts and does
        // not outlive the test even when they fail.
        int jumpsDown = 0;
        System.Action count = () => jumpsDown++;
        EVENT.OnCharacterJumpDown += count;
        Level();
        Place(4f, 3f);
        Assert.NotNull(Find<CollisionState>().onOneSidePlatform.collider);
        Assert.Equal(2.5f, Position.y, 2);
        Do("hold Vertical -1");
        Do("hold Jump 1");
        Do("release Jump");
        Do("release Vertical");
        Engine.Run(1f);
        EVENT.OnCharacterJumpDown -= count;
        Assert.Equal(1, jumpsDown);
        Assert.Equal(1f, Position.y, 2);
    }

    [Fact]
    public void OnAWallInTheAirTheCharacterJumpsAwayFromIt()
    {
        Level();
        // The axis is held before Place, so the half second of settling presses the character
        // against the wall at x -4.5 while it is still in the air at height 5.
        Do("hold Horizontal -1");
        Place(-4.5f, 5f);
        Assert.True(Find<CollisionState>().onWall);
        Do("hold Jump 1");
        Assert.Equal(new Vector2(5f, 11f), Velocity);
        Assert.Equal(Directions.Right, CharacterBehaviour.direction);
        Assert.False(Find<CharacterWalk>().enabled);
        Do("release Jump");
        Engine.Run(0.4f);
        Assert.True(Find<CharacterWalk>().enabled);
    }

    [Fact]
    public void ShotsKeepToTheRateFlyTheWayTheCharacterFacesToTheirRangeAndAreReused()
    {
        Level();
        Do("hold Fire1 1");
        var first = Projectiles.Single();
        Assert.Equal(Position, first.transform.position);
        Assert.Equal("item_shop_1_fire", SFXManager.Instance.sfxSource.lastOneShot.name);
        Do("call CharacterProjectile#0.OnCollisionEnter2D");
        Assert.Equal("item_shop_1_hit", SFXManager.Instance.sfxSource.lastOneShot.name);
        // After 0.3 s the shot has moved about 3 units, compared to zero decimals; by 0.65 s it is
        // gone, and by 0.95 s, with Fire1 still held, the same clone is active again with only two
        // in the scene, so inactive shots are taken up again.
        Engine.Run(0.3f);
        Assert.Single(Projectiles);
        Assert.Equal(Position.x + 3f, first.transform.position.x, 0);
        Engine.Run(0.35f);
        Assert.False(first.activeSelf);
        Engine.Run(0.3f);
        Assert.True(first.activeSelf);
        Assert.Equal(2, Projectiles.Length);
        Do("release Fire1");
        Do("raise EventCharacterStateChanged REPSAWN");
        Assert.All(Projectiles, p => Assert.False(p.activeSelf));
        Engine.Run(0.5f);
        // Tapping left turns the character, and holding Vertical -1 ducks, so the shot starts 0.3
        // below the character and flies left.
        Do("hold Horizontal -1");
        Do("release Horizontal");
        Do("hold Vertical -1");
        Do("hold Fire1 1");
        var shot = Projectiles.Single(p => p.activeSelf);
        Assert.Equal(Position.y - 0.3f, shot.transform.position.y, 3);
        Engine.Run(0.1f);
        Assert.True(shot.transform.position.x < Position.x);
    }

    [Fact]
    public void OnAMovingPlatformTheCharacterKeepsItsPlaceThroughTheTurns()
    {
        Level();
        // Dropped onto the platform from y 3, the character rides it for 2.5 s: its x changes
        // while its offset from the platform holds to two decimals.
        var platform = Find<MovingPlatform>();
        Place(platform.transform.position.x, 3f);
        float x = Position.x, offset = Position.x - platform.transform.position.x;
        Engine.Run(2.5f);
        Assert.NotNull(Find<CollisionState>().onMovingPlatform.collider);
        Assert.NotEqual(x, Position.x, 1);
        Assert.Equal(offset, Position.x - platform.transform.position.x, 2);
    }

    [Fact]
    public void TheShopBuysAfterConfirmingAndEquipsAnOwnedItemForNothing()
    {
        // With 200 coins ItemShop#1 opens no popup; with 500 it asks, No buys nothing, and Yes
        // takes 300 (500 to 200) and equips item_shop_2.
        SavedData.totalCoin = 200;
        Level();
        Assert.Equal("item_shop_1", SavedData.currentProjectile);
        Assert.False(Object("ShopHint").activeSelf);
        Do("call ItemShop#1.BuyOrEquipItem_Pressed");
        Assert.False(Object("ConfirmPopup").activeSelf);
        SavedData.totalCoin = 500;
        Do("call ItemShop#1.BuyOrEquipItem_Pressed");
        Assert.Equal("Buy \nShuriken?", Text("Text", "ConfirmPopup"));
        Do("call ShopManager.No_Pressed");
        Assert.DoesNotContain("item_shop_2", SavedData.projectilesStr);
        Do("call ItemShop#1.BuyOrEquipItem_Pressed");
        Do("call ShopManager.Yes_Pressed");
        Assert.Equal(200, SavedData.totalCoin);
        Assert.Equal("item_shop_2", SavedData.currentProjectile);
        Assert.Equal(new[] { "Equip", "Equiped" }, Engine.sceneObjects.Where(o => o.name == "Equip").Take(2).Select(o => o.GetComponent<UILabel>().text));
        Assert.Contains("WEAPON_ON_SALE", GameServices.unlocked);
        // ItemShop#0 holds item_shop_1, already owned, so it is equipped with no Yes press and no
        // charge.
        Do("call ItemShop#1.BuyOrEquipItem_Pressed");
        Do("call ItemShop#0.BuyOrEquipItem_Pressed");
        Assert.Equal("item_shop_1", SavedData.currentProjectile);
        Assert.Equal(200, SavedData.totalCoin);
        Assert.False(Find<ItemShop>().buyButton.enabled);
    }

    [Fact]
    public void TheKeyFinderUpgradeBuysTheNextRankAndStopsAtTheLast()
    {
        // At rank 4 the next upgrade reads +5 and costs 500 (600 to 100); rank 5 is the last, so a
        // further press opens no popup.
        SavedData.keyFinderLevel = 4;
        SavedData.totalCoin = 600;
        Level();
        Assert.Equal("Key Finder +5", Text("Description"));
        Do("call VisibleRangeUpgrade.Upgrade_Pressed");
        Do("call ShopManager.Yes_Pressed");
        Assert.Equal(5, SavedData.keyFinderLevel);
        Assert.Equal(100, SavedData.totalCoin);
        Assert.True(Find<UILabel>("Max").enabled);
        Assert.False(Find<VisibleRangeUpgrade>().priceLabel.enabled);
        Assert.Contains("ALL_IN_MY_SIGHT", GameServices.unlocked);
        Do("call VisibleRangeUpgrade.Upgrade_Pressed");
        Assert.False(Object("ConfirmPopup").activeSelf);
        Assert.Equal(5, SavedData.keyFinderLevel);
    }

    [Fact]
    public void TheKeyFinderPointsAtTheNearestKeyInItsRangeThenAtTheDoor()
    {
        Level();
        var arrow = Find<KeyFinder>();
        // With two keys left the arrow sits at (0, 2) and points along a rise of 2 over a run of
        // 4: atan2(2, 4) is 26.57 degrees, asserted as that less 360, -333.43.
        Do("raise EventKeyNumberChanged Key 2");
        Assert.True(arrow.directionRenderer.enabled);
        Assert.Equal(new Vector3(0f, 2f), arrow.transform.position);
        Assert.Equal(Mathf.Atan2(2f, 4f) * Mathf.Rad2Deg - 360f, arrow.transform.rotation.eulerAngles.z, 2);
        // With that key gone the next lies along a rise of 2 over 12, 9.46 degrees; from x -4.5 it
        // is out of range at the starting rank, so the arrow hides.
        Do("call GameObject@Key.SetActive False");
        Do("raise EventKeyNumberChanged Key 1");
        Assert.Equal(Mathf.Atan2(2f, 12f) * Mathf.Rad2Deg - 360f, arrow.transform.rotation.eulerAngles.z, 2);
        Place(-4.5f, 1f);
        Assert.False(arrow.directionRenderer.enabled);
        // With no keys left the arrow turns to the door sprite and, near the door at x 26, points
        // level at 0 degrees.
        Do("raise EventKeyNumberChanged Key 0");
        Assert.Equal("door_arrow", arrow.directionRenderer.sprite.name);
        Place(26f, 1f);
        Assert.True(arrow.directionRenderer.enabled);
        Assert.Equal(0f, arrow.transform.rotation.eulerAngles.z, 1);
        Do("call GUILevelManager.Pause_Clicked");
        Assert.False(arrow.gameObject.activeSelf);
    }

    [Fact]
    public void AKeyFinderUpgradeWidensItsRange()
    {
        SavedData.keyFinderLevel = 5;
        Level();
        Do("call GameObject@Key.SetActive False");
        Do("raise EventKeyNumberChanged Key 1");
        Place(-4.5f, 1f);
        Assert.True(Find<KeyFinder>().directionRenderer.enabled);
    }

    [Fact]
    public void TransitionsReachTheirEndValuesAndCallBack()
    {
        Level();
        int done = 0;
        var transition = TransitionController.Instance;
        // Four transitions of 0.5 s each run side by side; after 0.6 s each has called back once,
        // so done is 4.
        transition.DotTransition(0.5f, new Vector3(1f, 2f), () => done++, false);
        transition.FadeTransition(Color.white, Color.clear, 0.5f, Vector3.zero, () => done++);
        transition.ScaleCamera(Find<Camera>(), 5f, 3f, 0.5f, () => done++);
        Find<UITransitionController>().FadeTransition(Color.clear, Color.black, 0.5f, () => done++);
        Engine.Run(0.6f);
        Assert.Equal(4, done);
        Assert.Equal(new Vector3(20f, 20f), transition.blackDotSprite.transform.localScale);
        Assert.False(transition.blackDotSprite.activeSelf);
        Assert.Equal(Color.clear, transition.solidColorSprite.GetComponent<SpriteRenderer>().color);
        Assert.True(transition.solidColorSprite.activeSelf);
        Assert.Equal(3f, Find<Camera>().orthographicSize);
        Assert.Equal(Color.black, Find<UISprite>("UIFade").color);
    }
}
