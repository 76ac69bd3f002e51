// The game's scenes, built in code with the objects and field values a scene file would hold.
// Missing art is a blank placeholder: silent clips, no meshes.
using UnityEngine;
using UnityEngine.AI;
using com.ootii.Cameras;

public static class Scenes {
    /// <summary>
    /// Each name maps to a builder that Engine.LoadScene runs; the last two builders are empty, so
    /// opening them leaves only the objects kept across scenes.
    /// </summary>
    public static void Register () {
        Engine.AddScene ("Loading", Loading);
        Engine.AddScene ("Scene_LivingRoom", LivingRoom);
        Engine.AddScene ("Scene_Store", Store);
        Engine.AddScene ("Scene_Talking", Talking);
        Engine.AddScene ("GameBreak", GameBreak);
        Engine.AddScene ("GameDrawLine", DrawLine);
        Engine.AddScene ("Game2048", Tiles);
        Engine.AddScene ("LittleGameSelector", () => { });
        Engine.AddScene ("Scene_ArgumentedReality", () => { });
    }

    /// <summary>
    /// Positions are world positions and a child does not follow its parent, so callers pass a
    /// child's absolute coordinates, often repeating the parent's x.
    /// </summary>
    static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
        GameObject go = new GameObject (name);
        go.transform.position = new Vector3 (x, y, z);
        if (parent != null) {
            go.transform.parent = parent.transform;
        }
        return go;
    }

    /// <summary>
    /// While a scene is being built, components do not wake until the builder returns, so the
    /// fields set after this call are in place before their Awake. Components named by
    /// RequireComponent come along too, as AudioManager gets its AudioSource.
    /// </summary>
    static T Add<T> (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) where T : Component {
        return Obj (name, parent, x, y, z).AddComponent<T> ();
    }

    /// <summary>
    /// The collider is centred on the object's position and size gives full widths, so each face
    /// lies half a size from the centre.
    /// </summary>
    static BoxCollider Box (string name, float x, float y, float sx, float sy, float z = 0, float sz = 1) {
        BoxCollider box = Add<BoxCollider> (name, null, x, y, z);
        box.size = new Vector3 (sx, sy, sz);
        return box;
    }

    // A silent tenth of a second.
    static AudioClip Clip (string name) {
        return AudioClip.Create (name, 4410, 1, 44100, false);
    }

    static ParticleSystem Effect (GameObject parent) {
        ParticleSystem effect = Add<ParticleSystem> ("CoinEffect", parent);
        // It is inactive from the start, so its components are not woken when the scene loads; the
        // script that owns it has to activate it.
        effect.gameObject.SetActive (false);
        return effect;
    }

    // Fade and the camera, in every scene with a screenshot button or a reaction.
    static CameraController Overlay () {
        // FadeIn requires a UISprite, which is added with it; alpha 0 keeps the flash hidden until
        // StartFadeIn sets it to 1. The camera sits at (0, 5, -8), above and behind the origin.
        Add<FadeIn> ("Fade").GetComponent<UISprite> ().alpha = 0;
        return Add<CameraController> ("Camera", null, 0, 5, -8);
    }

    static PLayerMove Pet (string name, int price, float x) {
        PLayerMove pet = Add<PLayerMove> (name, null, x);
        // The body is kinematic, so physics never moves the pet.
        pet.GetComponent<Rigidbody> ().isKinematic = true;
        // The Animator is added and handed to PlayerAniController in one step.
        pet.GetComponent<PlayerAniController> ().gameobj_animtor = pet.gameObject.AddComponent<Animator> ();
        pet.GetComponent<PlayerInfo> ().PlayerName = name;
        pet.GetComponent<PlayerInfo> ().PlayerPrice = price;
        // The touchable body is a child half a unit above the pet's origin, at the pet's x, and
        // holds a reference back to the pet's PLayerMove.
        Add<TouchBody> ("Body", pet.gameObject, x, 0.5f)._player_move = pet;
        return pet;
    }

    static PLayerMove[] Pets () {
        // Order matters: the living room gives default reactions to the first two entries, and the
        // store places a spot for each entry by index.
        return new[] { Pet ("Teddy", 100, 0), Pet ("Parrot", 150, 1.5f), Pet ("Bunny", 200, -1.5f) };
    }

    static ToyBase[] Toys () {
        Toy ball = Add<Toy> ("Ball", null, -2, 0, 2);
        ball.ToyName = "Ball";
        ball.ToyPrice = 50;
        ball._clip = Clip ("squeak");
        ball._ani = ball.gameObject.AddComponent<Animation> ();

        Toy train = Add<Toy> ("Train", null, 3, 0, -1);
        train.ToyName = "Train";
        train.ToyPrice = 120;
        // The carriage sits half a unit behind the train on z.
        Obj ("Carriage", train.gameObject, 3, 0, -1.5f);
        ToyMove move = train.gameObject.AddComponent<ToyMove> ();
        move.character = train.transform;
        move.controlPath = new Transform[4];
        for (int i = 0; i < 4; i++) {
            // The loop gives control points (3, -1), (5, -1), (5, -3) and (3, -3) in x and z at
            // height 0.5: a 2 by 2 rectangle that starts at the train's position.
            move.controlPath[i] = Obj ("Path" + i, null, i == 1 || i == 2 ? 5 : 3, 0.5f, i < 2 ? -1 : -3).transform;
        }
        return new ToyBase[] { ball, train };
    }

    static Decoration[] Decorations () {
        Decoration plant = Add<Decoration> ("Plant", null, -6, 0, 6);
        plant.DecorationName = "Plant";
        plant.DecorationPrice = 80;
        Decoration lamp = Add<Decoration> ("Lamp", null, 6, 0, -6);
        lamp.DecorationName = "Lamp";
        lamp.DecorationPrice = 60;
        return new[] { plant, lamp };
    }

    static MoveReaction Spot (string name, float x, float y, float z) {
        MoveReaction spot = Add<MoveReaction> (name, null, x, y, z);
        // The face point is two units along z from the spot, at the same x and height.
        spot._face_position = Obj ("Face", spot.gameObject, x, y, z + 2).transform;
        return spot;
    }

    /// <summary>
    /// For the bottom end this gives the end at (8, 0, 5), Move at (8, 0, 5.6) and Face at (8, 0,
    /// 6); for the top, (8, 2, 6.5), (8, 2, 5.8) and (8, 2, 6).
    /// </summary>
    static Transform LadderEnd (string name, GameObject ladder, float y, float z, float climb) {
        GameObject end = Obj (name, ladder, 8, y, z);
        Obj ("Move", end, 8, y, climb);
        Obj ("Face", end, 8, y, 6);
        return end.transform;
    }

    /// <summary>
    /// Program opens this scene first. AudioManager, SceneController and AdsVedio call
    /// DontDestroyOnLoad in Awake, so they survive every later load, and no other scene builds its
    /// own.
    /// </summary>
    static void Loading () {
        LoadingGameScene loading = Add<LoadingGameScene> ("Loading");
        loading.DefaultSceneName = "Scene_LivingRoom";
        // The progress bar is a child of the loading object.
        loading.mLoadingProgressBar = Add<UISlider> ("ProgressBar", loading.gameObject);
        Add<SceneController> ("SceneController");
        AudioManager audio = Add<AudioManager> ("AudioManager");
        audio._button_click = Clip ("click");
        audio._get_coin = Clip ("coin");
        Add<AdsVedio> ("Ads");
    }

    static void LivingRoom () {
        CameraController camera = Overlay ();
        // The floor is 20 by 20 and 0.2 thick, centred at y -0.1, so its top is at y 0. The loft's
        // top is likewise at 1.9 + 0.1 = 2, the height of LoftSpot and LadderTop.
        Box ("Floor", 0, -0.1f, 20, 0.2f, 0, 20);
        Box ("Loft", 8, 1.9f, 4, 0.2f, 8, 4);
        // The link joins the two ladder ends built below, each with its own Move and Face points.
        OffMeshLink ladder = Add<OffMeshLink> ("Ladder", null, 8, 1, 5.5f);
        ladder.startTransform = LadderEnd ("LadderBottom", ladder.gameObject, 0, 5, 5.6f);
        ladder.endTransform = LadderEnd ("LadderTop", ladder.gameObject, 2, 6.5f, 5.8f);

        // The target and the arrow are separate root objects, not children of Ground.
        PlaceTargetWithMouse ground = Add<PlaceTargetWithMouse> ("Ground");
        ground.target = Obj ("GroundTarget").transform;
        ground._effect_arrow = Obj ("Arrow");
        ground._click_one = Clip ("tap");
        ground._click_two = Clip ("double_tap");

        MoveReaction window = Spot ("Window", -4, 0, 4);
        MoveReaction bed = Spot ("Bed", 4, 0, -4);
        MoveReaction loft = Spot ("LoftSpot", 8, 2, 8);
        // ChairFront stands 0.6 in front of the chair on z, and ChairSeat is half a unit up.
        SitChairReaction chair = Add<SitChairReaction> ("Chair", null, -4, 0, -4);
        chair._move_position = Obj ("ChairFront", chair.gameObject, -4, 0, -3.4f).transform;
        chair._sit_position = Obj ("ChairSeat", chair.gameObject, -4, 0.5f, -4).transform;
        // Scene_Store is one of the registered names, so the name resolves to a builder.
        SceneChangeReaction door = Add<SceneChangeReaction> ("Door", null, 0, 0, 9);
        door.SceneToName = "Scene_Store";
        door._move_position = Obj ("DoorPoint", door.gameObject, 0, 0, 8.5f).transform;

        PLayerMove[] pets = Pets ();
        // Teddy gets the bed and Parrot the window as default reactions; Bunny gets none.
        pets[0]._default_reation = bed;
        pets[1]._default_reation = window;
        PlayerManager manager = Add<PlayerManager> ("PlayerManager");
        manager._player_move = pets;
        // Four reactions are listed, and the door is not among them.
        manager._allReaction = new BaseReaction[] { window, bed, loft, chair };
        manager._camera = camera;

        // The returned arrays are dropped here, but the objects stay in the scene.
        Toys ();
        Decorations ();
        Add<ClickTV> ("TV", null, 0, 1, -9);

        UIControl ui = Add<UIControl> ("UIControl");
        ui._coin_label = Add<UILabel> ("CoinLabel", ui.gameObject);
        ui._buttonexchange = Add<UIButton> ("ExchangeButton", ui.gameObject);
        // The coin effect is a child of the UI object and starts inactive.
        ui._coin_effect = Effect (ui.gameObject);
        ui._photo_audio = Clip ("shutter");
    }

    static void Store () {
        ChangeStoreUI store = Add<ChangeStoreUI> ("ChangeStoreUI");
        GameObject ui = store.gameObject;
        store._camera = Overlay ();
        // The store builds its own toys, decorations and pets, the same as the living room's,
        // because a scene load destroys every object that is not kept.
        store._alltoy = Toys ();
        store._alldecoration = Decorations ();
        store._allplayer = Pets ();
        store._allplayer_position = new Transform[3];
        for (int i = 0; i < 3; i++) {
            // Each spot takes its pet's x at y 1 and z -3, so Parrot at x 1.5 gets PetSpot1 at
            // (1.5, 1, -3).
            store._allplayer_position[i] = Obj ("PetSpot" + i, null, store._allplayer[i].transform.position.x, 1, -3).transform;
        }
        store._select = Add<UIButton> ("Select", ui).gameObject;
        store._slider = Add<UISlider> ("Slider", ui);
        store._thumb = Add<UISprite> ("Thumb", ui);
        store._buy = Obj ("Buy", ui);
        store._buy_coin = Add<UILabel> ("BuyCoin", store._buy);
        store._title_name = Add<UILabel> ("Title", ui);
        store._current_coin = Add<UILabel> ("CoinLabel", ui);
        store._panel_down = Obj ("PanelDown", ui);
        store._coin_effect = Effect (ui);
        store._photo_audio = Clip ("shutter");
    }

    static void Talking () {
        // The returned camera is not kept here.
        Overlay ();
        Add<TalkingManager> ("TalkingManager")._player_move = Pets ();
        Add<GLMicController> ("Mic");
        UISceneTalking ui = Add<UISceneTalking> ("UISceneTalking");
        ui._current_coin = Add<UILabel> ("CoinLabel", ui.gameObject);
        ui._photo_audio = Clip ("shutter");
    }

    static void GameBreak () {
        GameBreakManager manager = Add<GameBreakManager> ("GameBreakManager");
        manager.FeedbackText = Add<GUIText> ("Feedback");
        manager.GameNotStartedText = "Tap to launch";
        manager.GameCompletedText = "Cleared";
        manager.GameFailedText = "Ball lost";
        manager.StartSound = Clip ("start");
        manager.FailedSound = Clip ("failed");
        manager._objmain = Obj ("Main");
        manager._objresult = Obj ("Result");
        manager._objissure = Obj ("IsSure");
        manager.label_score = Add<UILabel> ("Score", manager._objmain);
        manager.label_best_score = Add<UILabel> ("BestScore", manager._objmain);
        manager.label_coin = Add<UILabel> ("Coin", manager._objmain);
        manager.win_you_score = Add<UILabel> ("YourScore", manager._objresult);
        manager.win_you_coin = Add<UILabel> ("YourCoin", manager._objresult);
        manager.win_best_score = Add<UILabel> ("Best", manager._objresult);

        // Six blocks 1.4 wide sit at x = -3.75 + 1.5i, that is -3.75, -2.25, -0.75, 0.75, 2.25 and
        // 3.75, leaving 0.1 gaps, in a row at y 4.
        for (int i = 0; i < 6; i++) {
            Box ("Block" + (i + 1), -3.75f + 1.5f * i, 4, 1.4f, 0.5f).gameObject.AddComponent<Block> ();
        }
        // The ball starts at (0, -3), and its Rigidbody comes with Ball through RequireComponent.
        Add<Ball> ("Ball1", null, 0, -3).gameObject.AddComponent<SphereCollider> ().radius = 0.25f;
        // Walls 1 thick centred at ±5.5 have inner faces at ±5, so with the top wall they close a
        // field 10 wide.
        Box ("WallLeft", -5.5f, 0, 1, 12);
        Box ("WallRight", 5.5f, 0, 1, 12);
        Box ("WallTop", 0, 5.5f, 12, 1);
        // This is the only trigger, so Ball's OnTriggerEnter, which destroys the ball on any
        // trigger, fires only here.
        Box ("DeadZone", 0, -5.5f, 12, 1).isTrigger = true;
        // In screen pixels, for UICamera.
        Box ("ExitButton", 80, 1840, 120, 120).gameObject.AddComponent<UIButton> ();
        Add<PhoneOrientChanger> ("Orientation")._OrientationTarget = ScreenOrientation.LandscapeLeft;
    }

    static void DrawLine () {
        UIEvents events = Add<UIEvents> ("UIEvents");
        events._obj_result = Obj ("Result");
        // SetActive during building only records the flag, and LoadScene wakes only active roots,
        // so Result and IsExit stay asleep until something activates them.
        events._obj_result.SetActive (false);
        events._obj_isexit = Obj ("IsExit");
        events._obj_isexit.SetActive (false);
        events._manager = Add<GameManager> ("GameManager");
    }

    static void Tiles () {
        for (int i = 1; i <= 2; i++) {
            // The tiles sit at x 1 and x 2.
            GameObject tile = Obj ("Tile" + i, null, i);
            tile.AddComponent<Tile> ();
            tile.AddComponent<TileAnimator> ();
            tile.AddComponent<Renderer> ();
        }
    }
}
