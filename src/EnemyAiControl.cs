using UnityEngine;

/// <summary>
/// Computer opponent: drives its own boxer's InputCommond at the AI level the save picked. A random
/// punch of the six each PunchInterval seconds, and with GuardChance percent a guard against each
/// punch of the blue boxer, held until that punch is over.
/// </summary>
public class EnemyAiControl : MonoBehaviour {

    private static readonly CommondType[] PUNCHS = {
        CommondType.CrossLeft, CommondType.CrossRight, CommondType.HookLeft,
        CommondType.HookRight, CommondType.UpHookLeft, CommondType.UpHookRight
    };

    private InputCommond _inputCommond;
    private EnemyAiContent _aiContent;
    private BoxerAnimInFight _blueAnim;
    private float _punchCountDown;
    private bool _isBluePunching;
    private bool _isGuarding;

    private void Awake() {
        _inputCommond = transform.GetComponent<InputCommond>();
        _aiContent = UtilsTools.FindEnemyAiContent(SaveDataManager.Instance.CurEnemyAiConfigId);
        _punchCountDown = _aiContent.PunchInterval;
    }

    private void Start() {
        // 蓝方在比赛开始（StartCompetition）时才绑定
        _blueAnim = CompetitionManager.Instance.BlueState.GetComponent<BoxerAnimInFight>();
    }

    // Update is called once per frame
    void Update () {
        MontionState blueState = _blueAnim.CurMontionState;
        bool isBluePunching = blueState == MontionState.Attack || blueState == MontionState.CloseFist;
        // 对方开始出拳时按概率防御，那一拳结束后收起防御
        if (isBluePunching && !_isBluePunching) {
            _isGuarding = Random.Range(0, 100) < _aiContent.GuardChance;
            if (_isGuarding) {
                _inputCommond.AddInputCommond(CommondType.GuardOpen);
            }
        } else if (!isBluePunching && _isBluePunching && _isGuarding) {
            _isGuarding = false;
            _inputCommond.AddInputCommond(CommondType.GuardClose);
        }
        _isBluePunching = isBluePunching;

        // 防御时不出拳，出拳间隔到了随机出一拳
        if (_isGuarding) {
            return;
        }
        _punchCountDown -= Time.deltaTime;
        if (_punchCountDown <= 0) {
            _punchCountDown = _aiContent.PunchInterval;
            _inputCommond.AddInputCommond(PUNCHS[Random.Range(0, PUNCHS.Length)]);
        }
    }
}
