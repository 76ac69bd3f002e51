using com.ootii.Cameras;
using UnityEngine;
using Xunit;

public class PetTests {
    static PLayerMove Pet (string name) {
        return Play.Find<PLayerMove> (name);
    }

    static bool At (PLayerMove pet, float x, float y, float z) {
        return Vector3.Distance (pet.transform.position, new Vector3 (x, y, z)) <= 0.1f;
    }

    static bool Shown (string line) {
        return Engine.Lines.Contains (line);
    }

    // One tap walks there and idles; two taps within 0.25 s run; the arrow goes after 2 s.
    [Fact]
    public void GroundTapWalksAndDoubleTapRuns () {
        Play.Boot ();
        PLayerMove teddy = Pet ("Teddy");
        PlaceTargetWithMouse ground = Play.Find<PlaceTargetWithMouse> ("Ground");
        ground.ClickGround (new Vector3 (-2, 0, 2));
        Play.Seconds (0.3f);
        Assert.Equal (1.2f, teddy.agent.speed);
        Assert.NotNull (GameObject.Find ("Arrow(Clone)"));
        Assert.True (Play.Until (() => At (teddy, -2, 0, 2), 4));
        Engine.Frame ();
        Assert.Equal (PLayerMoveBase.PlayerState.Idle, teddy._current_state);
        Play.Seconds (2);
        Assert.Null (GameObject.Find ("Arrow(Clone)"));

        ground.ClickGround (new Vector3 (2, 0, 2));
        Play.Seconds (0.1f);
        ground.ClickGround (new Vector3 (2, 0, 2));
        Play.Seconds (0.3f);
        Assert.Equal (2.5f, teddy.agent.speed);
        Assert.Equal ("Run", teddy.m_Animation.gameobj_animtor.state);
    }

    // The pet walks to its spot, sits there (its default spot is held) and turns to the
    // face point; a spot held by another pet refuses.
    [Fact]
    public void SpotIsWalkedToAndHeldSpotRefuses () {
        Play.Boot ("Parrot");
        PLayerMove teddy = Pet ("Teddy");
        Assert.True (Play.Until (() => teddy._current_state == PLayerMoveBase.PlayerState.Sit, 8));
        Assert.True (At (teddy, 4, 0, -4));
        Play.Seconds (1.5f);
        Assert.InRange (teddy.transform.eulerAngles.y, 0f, 5f);

        Play.Find<MoveReaction> ("Window").PlayerClick ();
        Play.Seconds (3);
        Assert.True (At (teddy, 4, 0, -4));
        Assert.True (teddy.info.IsSit ());
    }

    // The pet sits on the chair with its agent off and the fade played; the next order
    // stands it up first.
    [Fact]
    public void ChairIsSatOnThenLeft () {
        Play.Boot ();
        PLayerMove teddy = Pet ("Teddy");
        Play.Find<SitChairReaction> ("Chair").PlayerClick ();
        Assert.True (Play.Until (() => teddy.info.IsSitChair (), 6));
        Assert.True (teddy.transform.position == new Vector3 (-4, 0.5f, -4));
        Assert.False (teddy.agent.enabled);
        Assert.True (Play.Find<UISprite> ("Fade").alpha > 0.9f);

        Play.Find<MoveReaction> ("Window").PlayerClick ();
        Assert.False (teddy.info.IsSitChair ());
        Assert.True (teddy.agent.enabled);
        Assert.True (Play.Until (() => At (teddy, -4, 0, 4), 10));
    }

    // The pet runs to the door, then the scene opens; with no scene name nothing opens.
    [Fact]
    public void DoorOpensItsSceneOnArrival () {
        Play.Boot ();
        Play.Find<SceneChangeReaction> ("Door").PlayerClick ();
        Play.Seconds (0.1f);
        Assert.Equal (2.5f, Pet ("Teddy").agent.speed);
        Assert.True (Play.Until (() => Play.Scene == "Scene_Store", 5));

        Play.Open ("Scene_LivingRoom");
        Play.Find<SceneChangeReaction> ("Door").SceneToName = string.Empty;
        Play.Find<SceneChangeReaction> ("Door").PlayerClick ();
        Assert.True (Play.Until (() => At (Pet ("Teddy"), 0, 0, 8.5f), 5));
        Play.Seconds (1);
        Assert.Equal ("Scene_LivingRoom", Play.Scene);
    }

    // A tap on the pet stands it up or sits it down, and is ignored while it moves; an
    // order while it stands up is carried out.
    [Fact]
    public void PetTapTogglesSitting () {
        Play.Boot ();
        PLayerMove teddy = Pet ("Teddy");
        TouchBody body = Play.Find<TouchBody> ("Teddy/Body");
        body.Click ();
        Assert.False (teddy.info.IsSit ());
        Assert.True (Play.Until (() => teddy.info.IsSit (), 6));
        body.Click ();
        Assert.False (teddy.info.IsSit ());
        Play.Seconds (2.1f);
        Assert.Equal (PLayerMoveBase.PlayerState.Idle, teddy._current_state);
        body.Click ();
        Assert.True (teddy.info.IsSit ());
        body.Click ();
        Play.Find<PlaceTargetWithMouse> ("Ground").ClickGround (new Vector3 (2, 0, -1));
        Assert.True (Play.Until (() => At (teddy, 2, 0, -1), 6));
        Engine.Frame ();
        Assert.False (teddy.info.IsMoving ());
    }

    // An unselected pet goes to its default spot, sits, then takes another free spot.
    [Fact]
    public void UnselectedPetLivesOnItsOwn () {
        Play.Boot ("Parrot");
        PLayerMove parrot = Pet ("Parrot");
        Assert.True (Play.Until (() => parrot.info.IsSit () && At (parrot, -4, 0, 4), 8));
        Assert.True (Play.Until (() => parrot.info.IsMoving (), 40));
        Assert.True (Play.Find<MoveReaction> ("Bed").Is_Used ());
        Assert.True (Play.Until (() => !parrot.info.IsMoving (), 30));
        Assert.False (At (parrot, 4, 0, -4));
    }

    // The route to the loft climbs the ladder, and the way down climbs down.
    [Fact]
    public void LadderIsClimbedUpAndDown () {
        Play.Boot ();
        PLayerMove teddy = Pet ("Teddy");
        Play.Find<MoveReaction> ("LoftSpot").PlayerClick ();
        Assert.True (Play.Until (() => Shown ("animator Teddy LadderUp"), 10));
        Assert.True (Play.Until (() => At (teddy, 8, 2, 8), 8));
        Play.Find<PlaceTargetWithMouse> ("Ground").ClickGround (new Vector3 (6, 0, 2));
        Assert.True (Play.Until (() => Shown ("animator Teddy LadderDown"), 6));
        Assert.True (Play.Until (() => At (teddy, 6, 0, 2), 10));
    }

    // With two pets the exchange cycles the current pet and the camera follows.
    [Fact]
    public void ExchangeCyclesThePets () {
        Play.Boot ("Parrot");
        UIControl ui = Play.Find<UIControl> ("UIControl");
        ui.ExchangePlayer ();
        Assert.Equal ("Parrot", PlayerManager.CurrentPlayerName);
        Assert.Equal ("Parrot", Play.Find<CameraController> ("Camera").Anchor.name);
        ui.ExchangePlayer ();
        Assert.Equal ("Teddy", PlayerManager.CurrentPlayerName);
    }

    // The train loops its path in 10 s, faces its way and falls onto the floor.
    [Fact]
    public void TrainLoopsItsPathOnTheFloor () {
        Play.Boot ("Train");
        Transform train = GameObject.Find ("Train").transform;
        Vector3 start = train.position;
        train.position = start + Vector3.up;
        Engine.Frames (300);
        Vector3 before = train.position;
        Engine.Frame ();
        Vector3 way = train.position - before;
        float heading = Mathf.Atan2 (way.x, way.z) * Mathf.Rad2Deg;
        Assert.InRange (((heading - train.eulerAngles.y) % 360 + 540) % 360 - 180, -1f, 1f);
        Assert.Equal (0f, train.position.y, 3);
        Assert.True (Vector3.Distance (start, before) > 1f);
        Engine.Frames (299);
        Assert.True (Vector3.Distance (start, train.position) < 0.01f);
    }

    // Tiles take the power of two and its material, and report their tweens.
    [Fact]
    public void TilesTakePowersAndTween () {
        Play.Reset ();
        Play.Open ("Game2048");
        Tile tile = Play.Find<Tile> ("Tile1");
        for (int power = 1; power <= 11; power++) {
            tile.setValue (1 << power);
            Assert.Equal (power, tile.power);
            Assert.Equal ((1 << power).ToString (), tile.GetComponent<Renderer> ().material.name);
        }
        TileAnimator animator = Play.Find<TileAnimator> ("Tile1");
        animator.setPosition (Vector3.zero, new Vector3 (2, 0, 0));
        animator.animatePositionChange ();
        Assert.False (animator.isFinished ());
        Play.Seconds (0.1f);
        Assert.True (animator.isFinished ());
        Assert.True (animator.transform.position == new Vector3 (2, 0, 0));
        animator.entryAnimation ();
        Play.Seconds (0.5f);
        Assert.True (animator.transform.localScale == new Vector3 (1, 1, 0.01f));
    }
}
