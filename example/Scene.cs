using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene as Unity would load it: the prefabs first, then the scene roots, each
/// built inactive and wired before it is activated, then the first level.
/// </summary>
public static class Scene
{
    static Transform level;

    public static void Load()
    {
        GameObject enemyA = Make("EnemyA");
        UnityHost.Asset(enemyA, "Enemys/EnemyA");
        enemyA.AddComponent<Collider2D>();
        Walker<EnemyA>(enemyA);
        GameObject level1 = BuildLevel1();
        GameObject level2 = Make("Level2");
        UnityHost.Asset(level2);

        GameObject controllerObj = Root("GameController");
        GameObject cameraObj = Root("Main Camera");
        cameraObj.transform.position = new Vector3(0, 0, -10);
        FollowCamera followCamera = cameraObj.AddComponent<FollowCamera>();
        followCamera.mapEndX = 66;

        GameObject playerObj = Root("Player");
        playerObj.tag = "Player";
        Player player = playerObj.AddComponent<Player>();
        player.rigid = playerObj.AddComponent<Rigidbody2D>();
        player.playerCollider = playerObj.AddComponent<Collider2D>();
        player.playerRenderer = playerObj.AddComponent<SpriteRenderer>();
        player.playerMng = playerObj.AddComponent<PlayerManager>();
        player.playerMng.textMesh = Make("PlayerText", playerObj.transform).AddComponent<TextMesh>();

        GameObject audioObj = Root("Audio");
        RioAudioManager audio = audioObj.AddComponent<RioAudioManager>();
        audio.finishAudio = audioObj.AddComponent<AudioSource>();

        GameObject uiObj = Root("UI");
        CatRioUIManager ui = uiObj.AddComponent<CatRioUIManager>();
        ui.maskTime = 0.5f;
        ui.mask = Ui("Mask", uiObj);
        ui.mask.SetActive(false);
        GameObject mainPanel = Ui("MainPanel", uiObj);
        mainPanel.SetActive(false);
        ui.rioMainPanel = mainPanel.AddComponent<RioMainPanel>();
        GameObject gamePanel = Ui("GamePanel", uiObj);
        ui.rioGamePanel = gamePanel.AddComponent<RioGamePanel>();
        ui.rioGamePanel.lifeTxt = Ui("LifeTxt", gamePanel).AddComponent<Text>();
        ui.rioGamePanel.timerTxt = Ui("TimerTxt", gamePanel).AddComponent<Text>();
        GameObject playPanel = Ui("PlayPanel", gamePanel);
        ui.rioGamePanel.playPanel = (RectTransform)playPanel.transform;
        Ui("PausePanel", playPanel).SetActive(false);
        ((RectTransform)Ui("SliderImg", playPanel).transform).sizeDelta = new Vector2(0, 20);
        Ui("CoinTxt", playPanel).AddComponent<Text>();
        GameObject finishPanel = Ui("FinishPanel", gamePanel);
        finishPanel.SetActive(false);
        ui.rioGamePanel.finishPanel = (RectTransform)finishPanel.transform;
        Ui("Txt", Ui("Panel", finishPanel)).AddComponent<Text>();

        GameController game = controllerObj.AddComponent<GameController>();
        game.levels = new[] { level1, level2 };
        game.player = player;
        game.mainCamera = cameraObj.transform;
        game.followCamera = followCamera;
        game.LifeNum = 3;

        foreach (GameObject root in new[] { controllerObj, cameraObj, playerObj, audioObj, uiObj })
        {
            root.SetActive(true);
        }
        game.currentLevelObj = Object.Instantiate(level1);
        UnityHost.Run(0);
    }

    static GameObject BuildLevel1()
    {
        GameObject level1 = Make("Level1");
        UnityHost.Asset(level1);
        level = level1.transform;

        GameObject monster = Part("Monster", 3, 5);
        EnemyTrigger trap = Trap("MonsterTrap", 3, 0, EnemyTrigger.TriggerType.怪物掉落, monster);
        trap.time = 1;
        GameObject turtle = Part("Turtle", 6, 0);
        Walker<EnemyB>(turtle);
        Trap("TurtleTrap", 6, 2, EnemyTrigger.TriggerType.乌龟, turtle);
        EnemyA[] dropEnemies = { Walker<EnemyA>(Part("DropEnemy1", 9, 6)), Walker<EnemyA>(Part("DropEnemy2", 10, 6)) };
        Trap("DropTrap", 9, 0, EnemyTrigger.TriggerType.掉落敌人).downEnemyAs = dropEnemies;
        Trap("EnemyTrap", 12, 0, EnemyTrigger.TriggerType.敌人).enemyAPos = new Vector3(15, 4);
        GameObject wood1 = Part("Wood1", 14, -2);
        wood1.AddComponent<SpriteRenderer>();
        GameObject wood2 = Part("Wood2", 16, -2);
        wood2.AddComponent<SpriteRenderer>();
        trap = Trap("WoodTrap", 14, 0, EnemyTrigger.TriggerType.黄色木板, wood1);
        trap.target2 = wood2.transform;
        trap.endPosX = 20;
        trap.time = 1;
        trap.target2EndPosX = 10;
        Trap("HiddenTrap", 18, 2, EnemyTrigger.TriggerType.触发敌人, Part("HiddenEnemy", 18, 0));
        Trap("CatTrap", 21, 2, EnemyTrigger.TriggerType.触发敌方猫, Part("Cat", 21, 0)).triggerTimes = 2;
        GameObject deathPole = Part("DeathPole", 24, 0);
        deathPole.AddComponent<EnemyPoint>().speed = new Vector3(-3, 0, 0);
        Trap("PoleTrap", 24, 2, EnemyTrigger.TriggerType.触发死亡旗杆, deathPole);

        Prop(Part("Flower", 27, 0), NormalProp.PropType.花);
        GameObject brick1 = Part("Brick1", 30, 3);
        GameObject brick2 = Hidden("Brick2", 31, 3);
        NormalProp prop = Prop(Part("PSwitch", 30, 0), NormalProp.PropType.P图标);
        prop.PHideTargets = new[] { brick1 };
        prop.PActiveTargets = new[] { brick2 };
        GameObject[] stars = { Hidden("Star1"), Hidden("Star2"), Hidden("Star3") };
        Transform starBlock = Part("StarBlock", 33, 5).transform;
        prop = Prop(Part("StarCoin", 33, 2), NormalProp.PropType.生成若干星星的不明金币);
        prop.starAs = new[] { stars[0], stars[1] };
        prop.target = starBlock;
        prop = Prop(Part("StarBox", 35, 2, true), NormalProp.PropType.生成若干星星的不明金币);
        prop.starAs = new[] { stars[2] };
        prop.target = starBlock;
        GameObject musicBlock = Part("MusicBlock", 38, 3, true);
        musicBlock.AddComponent<SpriteRenderer>();
        Prop(musicBlock, NormalProp.PropType.隐藏音乐砖块);

        Lift("Lift", 41, -3, PhysicsWood.Direction.上, 3, -2);
        Lift("LiftDown", 43, 3, PhysicsWood.Direction.下, -3, 2);
        Rigidbody2D[] pieces = { Hidden("Piece1").AddComponent<Rigidbody2D>(), Hidden("Piece2").AddComponent<Rigidbody2D>() };
        RioBoard board = Part("BreakBoard", 46, 0).AddComponent<RioBoard>();
        board.boardType = RioBoard.BoardType.黄板断裂;
        board.board1Targets = pieces;
        board.board1TargetSpeed = new Vector2(2, 3);
        GameObject fallBoard = Part("FallBoard", 49, 0, true);
        fallBoard.AddComponent<Rigidbody2D>();
        fallBoard.AddComponent<RioBoard>().boardType = RioBoard.BoardType.黄板掉落;
        board = Part("GreenBoard", 52, 0, true).AddComponent<RioBoard>();
        board.boardType = RioBoard.BoardType.绿板向左施加速度;
        board.greenXSpeed = -3;

        Collider2D poleBase = Part("PoleBase", 60, -3, true).GetComponent<Collider2D>();
        GameObject castle = Part("Castle", 66, -3);
        castle.tag = "Finish";
        castle.GetComponent<Collider2D>().enabled = false;
        FinishPoint finish = Part("FinishPole", 60, 0, true).AddComponent<FinishPoint>();
        finish.speedY = 5;
        finish.speedX = 3;
        finish.colliders = new[] { poleBase };
        finish.finishCollider = castle.GetComponent<Collider2D>();
        return level1;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Root(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// A Level1 object with its collider, a trigger unless solid.
    /// </summary>
    static GameObject Part(string name, float x, float y, bool solid = false)
    {
        GameObject go = Make(name, level, x, y);
        go.AddComponent<Collider2D>().isTrigger = !solid;
        return go;
    }

    static GameObject Hidden(string name, float x = 0, float y = 0)
    {
        GameObject go = Part(name, x, y);
        go.SetActive(false);
        return go;
    }

    static T Walker<T>(GameObject go) where T : EnemyA, new()
    {
        go.AddComponent<Rigidbody2D>();
        T enemy = go.AddComponent<T>();
        enemy.XSpeed = 2;
        return enemy;
    }

    static EnemyTrigger Trap(string name, float x, float y, EnemyTrigger.TriggerType type, GameObject target = null)
    {
        EnemyTrigger trap = Part(name, x, y).AddComponent<EnemyTrigger>();
        trap.triggerType = type;
        trap.target = target == null ? null : target.transform;
        return trap;
    }

    static NormalProp Prop(GameObject go, NormalProp.PropType type)
    {
        NormalProp prop = go.AddComponent<NormalProp>();
        prop.propType = type;
        return prop;
    }

    static void Lift(string name, float x, float y, PhysicsWood.Direction direction, float targetPosY, float speed)
    {
        GameObject go = Part(name, x, y);
        go.AddComponent<Rigidbody2D>();
        PhysicsWood wood = go.AddComponent<PhysicsWood>();
        wood.direction = direction;
        wood.targetPosY = targetPosY;
        wood.speed = speed;
    }
}
