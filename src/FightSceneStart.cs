/*
 * Sets up a fight. Build assembles the scene objects and only then activates the starter, so its
 * Awake runs with the stand points, camera and light already assigned. Awake adds the match
 * managers to the same object and spawns both boxers inactive from Resources. It gives each boxer
 * state, hit boxes, input and animation, then activates them. Finally it binds both states to the
 * damage decider and the two dialogs before starting the competition.
 */
using UnityEngine;

/// <summary>
/// 比赛场景（3）和练习场景（4）的启动：创建蓝方（玩家）和红方（敌人）拳手，开始比赛
/// </summary>
public class FightSceneStart : MonoBehaviour
{
    private const int PRACTICE_SCENE_INDEX = 4;
    private const string PATH_BOXER = "Boxer/Boxer_";
    private const string PATH_GLOVE = "Boxer/Glove_";
    private const string PATH_SHORT = "Boxer/Short_";

    /// <summary>
    /// 拳手模型下的判定盒路径（即标签），顺序与 BoxerHitBoxs 的索引一致：头、身体、左拳、右拳、闪避
    /// </summary>
    private static readonly string[] HIT_BOX_PATHS = { "HitBox_Head", "HitBox_Body", "HitBox_LeftHand", "HitBox_RightHand", "HitBox_Dodge" };

    public CompetitionType CompetitionType;
    public Transform BluePos;
    public Transform RedPos;
    public CameraScoreBoard CameraScoreBoard;
    public KoSpotLight KoSpotLight;

    /// <summary>
    /// 场景的内容：启动对象、两个站位、摄像机（带记分板机位）和击倒灯光
    /// </summary>
    public static FightSceneStart Build(int sceneIndex)
    {
        GameObject go = new GameObject("FightSceneStart");
        // Kept inactive so the AddComponent below does not run Awake yet; Awake reads the
        // positions, camera and light, which are only assigned further down.
        go.SetActive(false);
        FightSceneStart start = go.AddComponent<FightSceneStart>();
        // Scene index 4 means practice; any other index, 3 included, gives a general match.
        start.CompetitionType = sceneIndex == PRACTICE_SCENE_INDEX ? CompetitionType.Practice : CompetitionType.General;
        // Blue stands at z = -1 and red at z = 1, two units apart through the origin.
        start.BluePos = CreatePoint("BluePos", new Vector3(0, 0, -1));
        start.RedPos = CreatePoint("RedPos", new Vector3(0, 0, 1));

        GameObject cameraGo = new GameObject("FightCamera");
        cameraGo.AddComponent<Camera>();
        cameraGo.transform.position = new Vector3(0, 1.6f, -4);
        start.CameraScoreBoard = cameraGo.AddComponent<CameraScoreBoard>();
        start.CameraScoreBoard.ScoreBoardView = CreatePoint("ScoreBoardView", new Vector3(0, 3, -8));

        GameObject lightGo = new GameObject("KoSpotLight");
        lightGo.transform.position = new Vector3(0, 6, 0);
        start.KoSpotLight = lightGo.AddComponent<KoSpotLight>();
        // The KO light starts inactive; Awake passes it on to StartCompetition.
        lightGo.SetActive(false);

        // Activating now runs Awake with every field already set.
        go.SetActive(true);
        return start;
    }

    private static Transform CreatePoint(string name, Vector3 pos)
    {
        Transform point = new GameObject(name).transform;
        point.position = pos;
        return point;
    }

    void Awake()
    {
        UIManager.Instance.HideAllDialog();
        // This object is active, so each manager's Awake runs inside AddComponent, before any
        // boxer is created.
        gameObject.AddComponent<ScoreCalculManager>();
        gameObject.AddComponent<FxControlManager>();
        DamageDeciderManager damageDecider = gameObject.AddComponent<DamageDeciderManager>();
        CompetitionManager competition = gameObject.AddComponent<CompetitionManager>();

        SaveDataManager save = SaveDataManager.Instance;
        ContentManager cm = ContentManager.Instance;

        //蓝方：当前拳手，四围为拳手、拳套、短裤之和
        JsonBoxerInfo blueInfo = save.CurBoxerInfo;
        // Blue's stats add boxer, glove and short values, e.g. vitality 50 + 5 + 3 gives 58.
        BoxerContent blueContent = cm.FindContent<BoxerContent>(blueInfo.BoxerId, cm.DicBoxerContents);
        GloveContent glove = cm.FindContent<GloveContent>(blueInfo.GloveId, cm.DicGlovesContents);
        ShortContent shortContent = cm.FindContent<ShortContent>(blueInfo.ShortId, cm.DicShortsContents);
        GameObject blueGo = CreateBoxer("BlueBoxer", blueInfo.BoxerId, blueInfo.GloveId, blueInfo.ShortId, BluePos);
        BoxerState blueState = InitBoxer(blueGo, DamageDeciderManager.BLUE_BOXER_CODE,
            blueContent.Vitality + glove.Vitality + shortContent.Vitality,
            blueContent.Strength + glove.Strength + shortContent.Strength,
            blueContent.Stamina + glove.Stamina + shortContent.Stamina,
            blueContent.Speed + glove.Speed + shortContent.Speed);
        blueGo.AddComponent<PlayerControl>();

        //红方：存档里的敌人，由存档选定等级的AI操作（第二套按键仍可用）
        BoxerContent redContent = cm.FindContent<BoxerContent>(save.CurEnemyBoxerId, cm.DicBoxerContents);
        GameObject redGo = CreateBoxer("RedBoxer", save.CurEnemyBoxerId, save.CurEnemyGloveId, save.CurEnemyShortId, RedPos);
        // Red's four stats come straight from the save, with no equipment values added.
        BoxerState redState = InitBoxer(redGo, DamageDeciderManager.RED_BOXER_CODE, save.EnemyVit, save.EnemyStr, save.EnemySta, save.EnemySpe);
        redGo.AddComponent<Player2Control>();
        // redGo is still inactive, so this component's Awake, which fetches InputCommond and the
        // AI row, waits for the activation below.
        redGo.AddComponent<EnemyAiControl>();

        // Activation runs the deferred Awake of every component added to both boxers; the Init
        // calls come after it.
        blueGo.SetActive(true);
        redGo.SetActive(true);
        blueGo.GetComponent<InputCommond>().Init();
        redGo.GetComponent<InputCommond>().Init();
        blueGo.GetComponent<BoxerHitBoxs>().Init();
        redGo.GetComponent<BoxerHitBoxs>().Init();

        damageDecider.BindBoxerState(blueState, redState);
        BaseDialog<BattleDialog>.Instance.BindBoxerState(blueInfo.CnName, blueState, save.CurEnemyName, redState);
        BaseDialog<ScoreBoardDialog>.Instance.BindBoxerState(blueInfo.CnName, blueContent.FlagIconPath, blueState,
            save.CurEnemyName, redContent.FlagIconPath, redState);
        BaseDialog<ScoreBoardDialog>.Instance.BindScoreBoardCamera(CameraScoreBoard);
        competition.StartCompetition(CompetitionType, blueState, redState, KoSpotLight);
    }

    /// <summary>
    /// 创建拳手模型（先不激活），穿上拳套和短裤，放到站位上（登场时面向对手）
    /// </summary>
    private GameObject CreateBoxer(string name, int boxerId, int gloveId, int shortId, Transform pos)
    {
        // The prefab path is prefix plus id, e.g. boxer 3 loads "Boxer/Boxer_3".
        GameObject go = Instantiate(Resources.Load<GameObject>(PATH_BOXER + boxerId));
        // Deactivated right away so the components InitBoxer adds do not run Awake until the boxer
        // is activated.
        go.SetActive(false);
        go.name = name;
        go.transform.position = pos.position;
        Instantiate(Resources.Load<GameObject>(PATH_GLOVE + gloveId), go.transform);
        Instantiate(Resources.Load<GameObject>(PATH_SHORT + shortId), go.transform);
        return go;
    }

    /// <summary>
    /// 加上战斗组件并分配编号；判定盒列表在激活（Awake）前填好
    /// </summary>
    private BoxerState InitBoxer(GameObject go, int boxerCode, int vit, int str, int sta, int spe)
    {
        BoxerState state = go.AddComponent<BoxerState>();
        state.Init(boxerCode, vit, str, sta, spe);

        BoxerHitBoxs hitBoxs = go.AddComponent<BoxerHitBoxs>();
        // One slot per path, in the same order; a model missing any of the named children throws
        // in the loop.
        hitBoxs.HitBoxArray = new HitBoxs.HitBox[HIT_BOX_PATHS.Length];
        for (int i = 0; i < HIT_BOX_PATHS.Length; i++)
        {
            // Each path serves both as the child name looked up and as the box's tag.
            hitBoxs.HitBoxArray[i] = new HitBoxs.HitBox(go.transform.Find(HIT_BOX_PATHS[i]).gameObject, HIT_BOX_PATHS[i]);
        }
        go.AddComponent<InputCommond>();
        go.AddComponent<BoxerAnimInFight>();
        return state;
    }
}
