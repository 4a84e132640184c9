/*
 * Runs a timed, guided toothbrushing session in order: a ready phase, nine brushing areas, a rinse
 * and a result screen, tracked by curStep. Start chooses per-age timer and score tables from the
 * user record, finds the UI objects and launches ProcessStep. ProcessStep sets up each step's
 * guide art, germ sprites and brush tween, then sets isGameReady. While the session is ready and
 * the device is connected, Update counts the step timer down and, at zero, advances curStep and
 * curTimerIndex together and restarts ProcessStep. Strokes enter through AddBrushCount, which
 * removes a germ and tracks a provisional score that ProcessStep banks at the next step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using UIExtensions;
using THEGUILIB;
using SimpleJSON;

public class GameScene : SceneClass {

    #region Body Variable
    /// <summary>
    /// User record from GameManager whose "age" and "gender" values are read as integers. When the
    /// device is offline or no record exists, it is replaced by a default record with both set to
    /// "0".
    /// </summary>
    private JSONNode userInfo;
    private LanguageManager languageManager;

    public UIPanel panelStart;
    public UIPanel panelGuide;
    public UIPanel panelUI;
    public UIPanel panelPause;
    public UIPanel panelGargle;
    public UIPanel panelResult;
    /// <summary>
    /// Numbering of the session steps. curStep holds these values as plain ints, and ProcessStep's
    /// cases follow the same order, from 0 (ready) to 11 (result).
    /// </summary>
    public enum SceneStep : int
    {
        StepReady = 0,
        StepOuterBottom,
        StepOuterTop,
        StepInnerTop,
        StepInnerBottom,
        StepFrontBottomLeft,
        StepFrontBottomRight,
        StepFrontTopLeft,
        StepFrontTopRight,
        StepTongue,
        StepGargle2,
        StepResult,
    }

    /// <summary>
    /// Guide objects for the nine brushing areas. Each has a "Cells" child that holds germ sprites;
    /// all but the tongue also have an "imgBrush" child. ProcessStep hides all of them and shows
    /// only the current step's one.
    /// </summary>
    private Transform imgPoint_OuterBottom;
    private Transform imgPoint_OuterTop;
    private Transform imgPoint_InnerBottom;
    private Transform imgPoint_InnerTop;
    private Transform imgPoint_FrontBottomLeft;
    private Transform imgPoint_FrontBottomRight;
    private Transform imgPoint_FrontTopLeft;
    private Transform imgPoint_FrontTopRight;
    private Transform imgPoint_Tongue;

    /// <summary>
    /// imgChar and imgCharOutside are two character views that ChangeChar cross-fades between. The
    /// front view is used for the ready phase and steps 1–2, then again for 5–9; the other view is
    /// used for steps 3–4 and the rinse.
    /// </summary>
    private GameObject imgChar;
    private GameObject imgCharOutside;
    private UILabel lblInfo;
    private UILabel lblCount;
    private UILabel lblTimer;
    private GameObject spBrush;
    private GameObject saScoreBar;
    /// <summary>
    /// Its children are used in order by RefreshScore: one for the half star and one for the full
    /// star of each scored step.
    /// </summary>
    [SerializeField] private GameObject starGrid;

    /// <summary>
    /// Session step from 0 to 11. Update and the ready case of ProcessStep advance it.
    /// </summary>
    public int curStep = 0;
    /// <summary>
    /// Seconds left in the current step. The initial 15 is overwritten in Start from stepTimer.
    /// </summary>
    private float curTimer = 15;
    /// <summary>
    /// Index into stepTimer. Step n uses index n-1 because the ready step is not timed. When it
    /// reaches stepTimer.Length after the rinse, the session moves to the result step.
    /// </summary>
    private int curTimerIndex = 0;
    /// <summary>
    /// stepCount selects the score table for the current area group; scoreCountLimit is the last
    /// valid index of that table.
    /// </summary>
    private int stepCount;
    private int scoreCountLimit;
    /// <summary>
    /// Ten durations in seconds, for steps 1 to 10 in order. The last one (the rinse) also sizes
    /// the rinse coroutine's final wait.
    /// </summary>
    private int[] stepTimer;
    /// <summary>
    /// score holds banked points from finished steps; tempScore holds the current step's
    /// provisional points until ProcessStep adds them at the next step.
    /// </summary>
    private int score;
    private int tempScore;
    /// <summary>
    /// starIndex is the next starGrid child to light. isHalfStar alternates so that two
    /// RefreshScore calls produce a half star and then a full star.
    /// </summary>
    private int starIndex = 0;
    /// <summary>
    /// Strokes counted in the current step. It is reset by ProcessStep and also read by the
    /// low-stroke warning in Update.
    /// </summary>
    private int brushCount;

    private bool isHalfStar;
    private bool isGameReady = false;
    [System.NonSerialized] public bool isGameEnd = false;
    private bool isPause = false;
    /// <summary>
    /// Set once brushCount reaches the table's last index, so later strokes stop reading the score
    /// table.
    /// </summary>
    private bool isScoreAdded = false;

    private Spine.Unity.SkeletonAnimation saReady;

    /// <summary>
    /// Three score tables, one per area group: 0 for steps 1–4, 1 for steps 5–8 and 2 for the
    /// tongue. The index is the stroke count and the value is that step's points. Every table ends
    /// in 10, so nine steps give at most 90, and the result bonus makes 100. With the 3–4 tables,
    /// step 1 needs 10 strokes for the full 10 points.
    /// </summary>
    private List<int[]> stepScore = new List<int[]>();

    //age 3~4
    private int[] step1Score3_4 = { 0, 2, 2, 5, 5, 5, 5, 8, 8, 8, 10 };
    private int[] step2Score3_4 = { 0, 2, 2, 5, 5, 8, 10 };
    private int[] step3Score3_4 = { 0, 5, 5, 10, 10 };

    //age 5~7
    private int[] step1Score5_7 = { 0, 2, 2, 2, 2, 5, 5, 5, 5, 7, 7, 7, 7, 8, 8, 8, 8, 8, 10 };
    private int[] step2Score5_7 = { 0, 2, 2, 5, 5, 5, 7, 7, 9, 9, 10 };
    private int[] step3Score5_7 = { 0, 5, 5, 5, 5, 10, 10, 10, 10 };

    //age 8~
    private int[] step1Score8 = { 0, 2, 2, 2, 2, 5, 5, 5, 5, 5, 7, 7, 7, 7, 7, 8, 8, 8, 8, 8, 8, 8, 10 };
    private int[] step2Score8 = { 0, 2, 2, 5, 5, 5, 7, 7, 7, 9, 9, 9, 10 };
    private int[] step3Score8 = { 0, 5, 5, 5, 5, 10, 10, 10, 10, 10, 10 };

    //age 3~4
    private int[] stepTimer3_4 = { 15, 15, 15, 15, 12, 12, 12, 12, 8, 12 };
    //age 5~7
    private int[] stepTimer5_7 = { 18, 18, 18, 18, 12, 12, 12, 12, 8, 12 };
    //age 8~
    private int[] stepTimer8 = { 20, 20, 20, 20, 12, 12, 12, 12, 8, 12 };

    /// <summary>
    /// Lookup keys into the language database for steps 1 to 10. Index step-1 gives the label text
    /// shown by ProcessStep.
    /// </summary>
    private string[] stepText = { "아래 바깥쪽", "위 바깥쪽", "위 안쪽", "아래 안쪽", "아래 수평(왼쪽)", "아래 수평(오른쪽)", "위 수평(왼쪽)", "위 수평(오른쪽)", "혀", "행구기" };

    /// <summary>
    /// Blinking warning shown when a step is half over with three or fewer strokes.
    /// </summary>
    [SerializeField] private TweenAlpha taWarning;
    /// <summary>
    /// Whole-second threshold equal to half the step's duration. For a 15 s step it is 7, so the
    /// warning can start once the truncated timer drops to 6.
    /// </summary>
    private int warningTime = 0;
    private bool isWarning = false;
    #endregion

    #region System Function

    private void Start()
    {
        Singleton<GameManager>.Instance.soundManager.PlayBGM("Sounds/ingame");

        // This subscription lets localized objects refresh through GameManager when the language
        // changes mid-session.
        languageManager = Singleton<GameManager>.Instance.languageManager;
        languageManager.OnChangeLanguage += OnLanguageChanged;
        userInfo = Singleton<GameManager>.Instance.userInfo;

        // With no network the server-side record is dropped, which sends setup down the default
        // branch below.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            userInfo = null;
        }

        if (userInfo != null)
        {
            // An empty age becomes "0", which falls through to the youngest tables.
            if (userInfo["age"] == string.Empty)
            {
                userInfo["age"] = "0";
            }

            // The age must be a numeric string here, because int.Parse throws otherwise. Ages 3–4,
            // 5–7 and 8 and up each get their own tables.
            if (int.Parse(userInfo["age"].Value) >= 3 && int.Parse(userInfo["age"].Value) <= 4)
            {
                stepTimer = stepTimer3_4;
                stepScore.Add(step1Score3_4);
                stepScore.Add(step2Score3_4);
                stepScore.Add(step3Score3_4);
            }
            else if (int.Parse(userInfo["age"].Value) >= 5 && int.Parse(userInfo["age"].Value) <= 7)
            {
                stepTimer = stepTimer5_7;
                stepScore.Add(step1Score5_7);
                stepScore.Add(step2Score5_7);
                stepScore.Add(step3Score5_7);
            }
            else if (int.Parse(userInfo["age"].Value) >= 8)
            {
                stepTimer = stepTimer8;
                stepScore.Add(step1Score8);
                stepScore.Add(step2Score8);
                stepScore.Add(step3Score8);
            }
            else
            {
                // Ages below 3, including the substituted "0", use the 3–4 tables.
                stepTimer = stepTimer3_4;
                stepScore.Add(step1Score3_4);
                stepScore.Add(step2Score3_4);
                stepScore.Add(step3Score3_4);
            }
        }
        else
        {
            // Default record for offline or missing users: 3–4 tables and gender 0, which selects
            // the boy animations.
            stepTimer = stepTimer3_4;
            stepScore.Add(step1Score3_4);
            stepScore.Add(step2Score3_4);
            stepScore.Add(step3Score3_4);

            userInfo = new JSONClass();
            userInfo["age"] = "0";
            userInfo["gender"] = "0";
        }

        // Duration of the first timed step. ProcessStep sets it again when step 1 starts.
        curTimer = stepTimer[curTimerIndex];
        //시작전에 기기에 접속한다. 
        Singleton<GameManager>.Instance.bluetoothManager.ConnectDevice(string.Empty);

        // Half the step length, truncated. A 15 s step gives 7.
        warningTime = (int)(curTimer * 0.5f);
        taWarning.enabled = false;

        imgChar = panelGuide.transform.Find("imgChar").gameObject;
        imgCharOutside = panelGuide.transform.Find("imgCharOutside").gameObject;
        imgCharOutside.SetActive(false);

        // Gender 0 selects boy animations; any other value selects girl animations.
        if (userInfo["gender"].AsInt == 0)
        {
            imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_f_1";
            imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_b_1";
        }
        else
        {
            imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "girl_f_1";
            imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_b_1";
        }

        // The in-game UI stays hidden until the ready phase finishes its intro.
        panelUI.gameObject.SetActive(false);

        // These child paths must exist under panelGuide, because Find returning null would throw
        // on .transform.
        imgPoint_OuterBottom = panelGuide.transform.Find("imgPoint_OuterBottom").transform;
        imgPoint_OuterTop = panelGuide.transform.Find("imgPoint_OuterTop").transform;
        imgPoint_InnerTop = panelGuide.transform.Find("imgPoint_InnerTop").transform;
        imgPoint_InnerBottom = panelGuide.transform.Find("imgPoint_InnerBottom").transform;
        imgPoint_FrontTopLeft = panelGuide.transform.Find("imgPoint_FrontTopLeft").transform;
        imgPoint_FrontTopRight = panelGuide.transform.Find("imgPoint_FrontTopRight").transform;
        imgPoint_FrontBottomLeft = panelGuide.transform.Find("imgPoint_FrontBottomLeft").transform;
        imgPoint_FrontBottomRight = panelGuide.transform.Find("imgPoint_FrontBottomRight").transform;
        imgPoint_Tongue = panelGuide.transform.Find("imgPoint_Tongue").transform;
        saReady = panelStart.transform.Find("saReady").GetComponent<Spine.Unity.SkeletonAnimation>();

        // All areas start hidden; each ProcessStep call shows only its own area.
        imgPoint_OuterBottom.gameObject.SetActive(false);
        imgPoint_OuterTop.gameObject.SetActive(false);
        imgPoint_InnerTop.gameObject.SetActive(false);
        imgPoint_InnerBottom.gameObject.SetActive(false);
        imgPoint_FrontTopLeft.gameObject.SetActive(false);
        imgPoint_FrontBottomLeft.gameObject.SetActive(false);
        imgPoint_FrontTopRight.gameObject.SetActive(false);
        imgPoint_FrontBottomRight.gameObject.SetActive(false);
        imgPoint_Tongue.gameObject.SetActive(false);

        lblInfo = panelUI.transform.Find("lblInfo").GetComponent<UILabel>();
        lblCount = panelUI.transform.Find("lblInfo/lblCount").GetComponent<UILabel>();
        lblTimer = panelUI.transform.Find("imgClock/lblTimer").GetComponent<UILabel>();

        // Initial label for step 1 in the listed languages; any other language keeps the prefab
        // text. ProcessStep replaces it from the language database when step 1 starts.
        if (gameManager.lang.Equals("kr"))
        {
            lblInfo.text = "아래 바깥쪽";
        }
        else if (gameManager.lang.Equals("en"))
        {
            lblInfo.text = "Outer of the Bottom";
        }
        else if (gameManager.lang.Equals("zh-CN"))
        {
            lblInfo.text = "刷一刷外侧下牙齿";
        }
        else if (gameManager.lang.Equals("jp"))
        {
            lblInfo.text = "下の歯の外側";
        }
        else if (gameManager.lang.Equals("es_angle"))
        {
            lblInfo.text = "Dientes de abajo (por afuera)";
        }
        else if (gameManager.lang.Equals("es"))
        {
            lblInfo.text = "Dientes de abajo (por afuera)";
        }
        else if (gameManager.lang.Equals("pt"))
        {
            lblInfo.text = "Dentes abaixo (fora)";
        }
        else if (gameManager.lang.Equals("de"))
        {
            lblInfo.text = "Untere Zähne (aussen)";
        }

        spBrush = lblInfo.transform.Find("imgBrush").gameObject;
        saScoreBar = panelUI.transform.Find("imgScoreBar").gameObject;

        // The ready animation has one variant per language; Spanish and its regional code share
        // one variant.
        if (gameManager.lang.Equals("kr"))
        {
            saReady.AnimationName = "animation_k";
        }
        else if (gameManager.lang.Equals("en"))
        {
            saReady.AnimationName = "animation_e";
        }
        else if (gameManager.lang.Equals("zh-CN"))
        {
            saReady.AnimationName = "animation_c";
        }
        else if (gameManager.lang.Equals("jp"))
        {
            saReady.AnimationName = "animation_j";
        }
        else if (gameManager.lang.Equals("es_angle") || gameManager.lang.Equals("es"))
        {
            saReady.AnimationName = "animation_sp";
        }
        else if (gameManager.lang.Equals("pt"))
        {
            saReady.AnimationName = "animation_po";
        }
        else if (gameManager.lang.Equals("de"))
        {
            saReady.AnimationName = "animation_g";
        }

        // Hidden until ProcessStep's ready case shows it.
        saReady.gameObject.SetActive(false);

        // Preload audio files
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/1");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/2");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/3");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/4");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/5");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/6");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/7");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/8");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/9");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/10");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/11");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/12");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/13");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/14");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/15");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/16");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/17");
        soundManager.PreloadSFX("Sounds/ment_" + gameManager.lang + "/18");

        // curStep is 0 here, so this runs the ready phase.
        StartCoroutine(ProcessStep());
    }

    public override void Update()
    {
        // The base scene update runs every frame, even when the session is idle.
        base.Update();

        // The timer runs only between a step's setup and its end, and stops for good once
        // isGameEnd is set.
        if (isGameReady && !isGameEnd)
        {
            // While the device is disconnected the timer is frozen. The popup is started only if
            // one is not already showing.
            if (!Singleton<GameManager>.Instance.isConnected)
            {
                if (!Singleton<GameManager>.Instance.bluetoothManager.isShowConnectPopup)
                {
                    StartCoroutine(Singleton<GameManager>.Instance.bluetoothManager.ShowConnectPopup(this));
                }
            }
            else
            {
                //Update Timer
                curTimer -= 1f * Time.deltaTime;
                // Clamped so the label never shows a negative count.
                if (curTimer < 0) curTimer = 0;

                // "N0" rounds to a whole number, so 0.6 s left still shows "1".
                lblTimer.text = curTimer.ToString("N0");

                // This check applies only to the brushing steps, because the rinse is step 10.
                // isWarning stops the tween from restarting every frame.
                if (curStep < 10 && !isWarning && warningTime > (int)curTimer)
                {
                    if (brushCount <= 3)
                    {
                        taWarning.gameObject.SetActive(true);
                        isWarning = true;
                        taWarning.enabled = true;
                    }
                }

                // The cast truncates, so a step ends as soon as curTimer drops below 1. A 15 s
                // step therefore lasts about 14 s of countdown, which matches the timer-minus-one
                // brush tween duration set in ProcessStep.
                if ((int)curTimer <= 0)
                {
                    curTimerIndex++;

                    // After the rinse's index there is no next duration, so the session moves
                    // straight to the result step.
                    if (curTimerIndex >= stepTimer.Length)
                    {
                        curStep++;

                        isGameReady = false;
                        StartCoroutine(ProcessStep());
                        return;
                    }
                    else
                    {
                        // Loads the next step's duration and clears the warning state, including
                        // the sprite alpha, so it starts hidden.
                        curTimer = stepTimer[curTimerIndex];
                        isWarning = false;
                        warningTime = (int)(curTimer * 0.5f);
                        taWarning.enabled = false;
                        taWarning.tweenFactor = 0;
                        taWarning.GetComponent<UISprite>().alpha = 0;
                        taWarning.gameObject.SetActive(false);

                        curStep++;

                        // Clearing isGameReady freezes the timer and blocks strokes while
                        // ProcessStep sets up the new step; ProcessStep sets it again when it
                        // finishes.
                        isGameReady = false;
                        StartCoroutine(ProcessStep());
                    }
                }

                //For debug
                if (Input.GetKeyDown(KeyCode.A))
                {
                    AddBrushCount();
                }
            }
        }
    }

    /// <summary>
    /// Handles one brush stroke. It plays a sound, bumps and shows the count, removes one germ,
    /// then updates the provisional score and star progress from the area group's table.
    /// </summary>
    public void AddBrushCount()
    {
        if (isPause)
        {
            return;
        }

        if (isGameEnd)
        {
            return;
        }

        // The rinse (step 10) lets the timer run but takes no strokes.
        if (!isGameReady || curStep >= 10)
        {
            return;
        }

        soundManager.PlaySFX("Sounds/effect/get_score");
        brushCount++;
        RefreshBrushCount();
        RemoveCells(); //세균 제거

        // Steps 1–4 share table 0, steps 5–8 share table 1 and the tongue uses table 2. The limit
        // is the table's last index.
        switch (curStep)
        {
            case 1:
            case 2:
            case 3:
            case 4: // 바깥쪽,안쪽, 아래위
                stepCount = 0;
                scoreCountLimit = stepScore[stepCount].Length - 1;
                break;
            case 5:
            case 6:
            case 7:
            case 8: // 수평
                stepCount = 1;
                scoreCountLimit = stepScore[stepCount].Length - 1;
                break;
            case 9: //혀
                stepCount = 2;
                scoreCountLimit = stepScore[stepCount].Length - 1;
                break;
        }

        //내부적으로 스코어 누적
        if (!isScoreAdded)
        {
            // Example with the 3–4 tables: on the fourth stroke of step 1, tempScore =
            // step1Score3_4[4] = 5.
            tempScore = stepScore[stepCount][brushCount];

            // Stars light at the midpoint and at the end of the table. With limit 10 they light on
            // strokes 5 and 10; with limit 4 (tongue, ages 3–4) they light on strokes 2 and 4.
            if (brushCount == (scoreCountLimit / 2) || brushCount == scoreCountLimit)
            {
                RefreshScore();
            }

            // Without this flag, the next stroke would index one past the table's end.
            if (brushCount >= scoreCountLimit)
            {
                isScoreAdded = true;
            }
        }
    }

    #endregion

    #region Custom Function

    //Make Cell Object
    private GameObject MakeCell()
    {
        GameObject obj;
        // Picks one of five germ prefabs with equal odds, because the integer Range excludes 5.
        // The object is created at the origin; AddCells then parents and places it.
        int sampling = UnityEngine.Random.Range(0, 5);

        if (sampling == 0)
        {
            obj = Instantiate(Resources.Load("Prefabs/imgBlueCell"), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (sampling == 1)
        {
            obj = Instantiate(Resources.Load("Prefabs/imgGreenCell"), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (sampling == 2)
        {
            obj = Instantiate(Resources.Load("Prefabs/imgOrangeCell"), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else if (sampling == 3)
        {
            obj = Instantiate(Resources.Load("Prefabs/imgPinkCell"), Vector3.zero, Quaternion.identity) as GameObject;
        }
        else
        {//sampling == 4
            obj = Instantiate(Resources.Load("Prefabs/imgPurpleCell"), Vector3.zero, Quaternion.identity) as GameObject;
        }

        return obj;
    }

    /// <summary>
    /// Fills the current area's "Cells" container with germ sprites. Each area has one to three
    /// bands, and each band is split into count equal horizontal slices with one germ placed at
    /// random inside each slice, so the germs spread across the band.
    /// </summary>
    private void AddCells()			//균 추가
    {
        // Default germ count for the first band. Steps 3–4 spread 18 germs over three bands, steps
        // 5–8 use 6, and the tongue uses 8.
        int count = 12;	//갯수
        int count2 = 0;	//갯수
        int count3 = 0;	//갯수

        // Each band is (x start, x end, y from, y to) in local units of the Cells container.
        // Unused bands stay zero with a count of 0.
        Vector4 v4Range = Vector4.zero;
        Vector4 v4Range2 = Vector4.zero;
        Vector4 v4Range3 = Vector4.zero;

        Transform trGrid = null;

        switch (curStep)
        {
            case 1: //바깥
                trGrid = imgPoint_OuterBottom.transform.Find("Cells");
                v4Range = new Vector4(400, -400, -50, -100);
                break;

            case 2: //바깥
                trGrid = imgPoint_OuterTop.transform.Find("Cells");
                v4Range = new Vector4(-400, 400, 110, 80);
                break;

            case 3: //안쪽
                trGrid = imgPoint_InnerTop.transform.Find("Cells");
                v4Range = new Vector4(300, 200, 220, 200);
                v4Range2 = new Vector4(200, -240, 140, 120);
                v4Range3 = new Vector4(-240, -340, 220, 200);
                count = 5;
                count2 = 8;
                count3 = 5;
                break;

            case 4://아래위(안쪽)
                trGrid = imgPoint_InnerBottom.transform.Find("Cells");
                v4Range = new Vector4(-340, -200, -170, -190);
                v4Range2 = new Vector4(-200, 200, -100, -70);
                v4Range3 = new Vector4(200, 330, -170, -190);
                count = 5;
                count2 = 8;
                count3 = 5;
                break;

            case 5://전면(1)
                trGrid = imgPoint_FrontBottomLeft.transform.Find("Cells");
                v4Range = new Vector4(-260, -240, -50, -100);
                count = 6;
                break;

            case 6://전면(2)
                trGrid = imgPoint_FrontBottomRight.transform.Find("Cells");
                v4Range = new Vector4(260, 240, -50, -100);
                count = 6;
                break;

            case 7://전면(1)
                trGrid = imgPoint_FrontTopLeft.transform.Find("Cells");
                v4Range = new Vector4(-250, -230, 80, 130);
                count = 6;
                break;

            case 8://전면(2)
                trGrid = imgPoint_FrontTopRight.transform.Find("Cells");
                v4Range = new Vector4(260, 280, 80, 130);
                count = 6;
                break;

            case 9: //혀(밑)
                trGrid = imgPoint_Tongue.transform.Find("Cells");
                v4Range = new Vector4(-50, 50, -60, -100);
                count = 8;
                break;
        }

        // First band. Outside steps 1–9 trGrid stays null, so this method must only be called from
        // those steps.
        for (int i = 0; i < count; i++)
        {
            GameObject obj = MakeCell();
            // Parenting happens before localPosition is set, so the coordinates below are relative
            // to the Cells container.
            obj.transform.parent = trGrid.transform;

            // Scale is uniform in x and y, between half and full size.
            float scale = UnityEngine.Random.Range(0.5f, 1); //세균 크기 차등
            obj.transform.localScale = new Vector3(scale, scale, 1);

            // Step 1 example: (-400 - 400) / 12 ≈ -66.7, so germ 0 lands at x in [400, 333.3],
            // germ 1 in [333.3, 266.7], and so on to -400.
            float diff = (v4Range.y - v4Range.x) / count;
            float range1 = i == 0 ? v4Range.x : v4Range.x + diff * i;
            float range2 = i == 0 ? v4Range.x + diff : v4Range.x + diff * (i + 1);

            float randomX = UnityEngine.Random.Range(range1, range2);

            obj.transform.localPosition = new Vector3(randomX, UnityEngine.Random.Range(v4Range.z, v4Range.w), 0);
        }

        // Second band; for single-band steps count2 is 0 and this loop does not run.
        for (int i = 0; i < count2; i++)
        {
            GameObject obj = MakeCell();
            obj.transform.parent = trGrid.transform;

            float scale = UnityEngine.Random.Range(0.5f, 1);
            obj.transform.localScale = new Vector3(scale, scale, 1);

            float diff = (v4Range2.y - v4Range2.x) / count2;
            float range1 = i == 0 ? v4Range2.x : v4Range2.x + diff * i;
            float range2 = v4Range2.x + diff * (i + 1);

            float randomX = UnityEngine.Random.Range(range1, range2);

            obj.transform.localPosition = new Vector3(randomX, UnityEngine.Random.Range(v4Range2.z, v4Range2.w), 0);
        }

        // Third band, used only by the two inner steps.
        for (int i = 0; i < count3; i++)
        {
            GameObject obj = MakeCell();
            obj.transform.parent = trGrid.transform;

            float scale = UnityEngine.Random.Range(0.5f, 1);
            obj.transform.localScale = new Vector3(scale, scale, 1);

            float diff = (v4Range3.y - v4Range3.x) / count3;
            float range1 = i == 0 ? v4Range3.x : v4Range3.x + diff * i;
            float range2 = v4Range3.x + diff * (i + 1);

            float randomX = UnityEngine.Random.Range(range1, range2);

            obj.transform.localPosition = new Vector3(randomX, UnityEngine.Random.Range(v4Range3.z, v4Range3.w), 0);
        }
    }

    /// <summary>
    /// Plays the disappear animation on one germ of the current area per stroke. The germs are not
    /// destroyed.
    /// </summary>
    private void RemoveCells() //균 제거(1개)
    {
        Transform trGrid = null;

        switch (curStep)
        {
            case 1: //바깥
                trGrid = imgPoint_OuterBottom.transform.Find("Cells");
                break;

            case 2: //바깥
                trGrid = imgPoint_OuterTop.transform.Find("Cells");
                break;

            case 3: //안쪽
                trGrid = imgPoint_InnerTop.transform.Find("Cells");
                break;

            case 4:
                trGrid = imgPoint_InnerBottom.transform.Find("Cells");
                break;

            case 5:
                trGrid = imgPoint_FrontBottomLeft.transform.Find("Cells");
                break;

            case 6:
                trGrid = imgPoint_FrontBottomRight.transform.Find("Cells");
                break;

            case 7:
                trGrid = imgPoint_FrontTopLeft.transform.Find("Cells");
                break;

            case 8:
                trGrid = imgPoint_FrontTopRight.transform.Find("Cells");
                break;

            case 9: //혀
                trGrid = imgPoint_Tongue.transform.Find("Cells");
                break;
        }

        // Outside steps 1–9 there is no germ container, so the stroke only counts.
        if (trGrid == null)
        {
            return;
        }

        for (int i = 0; i < trGrid.transform.childCount; i++)
        {
            Spine.Unity.SkeletonAnimation saCell = trGrid.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>();

            // A germ counts as removed once its animation name contains "sarajim". The first germ
            // without it gets its name plus that suffix, played once on track 0. When every germ
            // is in that state, nothing more happens.
            if (saCell != null && saCell.AnimationName != null && !saCell.AnimationName.Contains("sarajim"))
            {
                string animName = saCell.AnimationName + "_sarajim";
                saCell.state.SetAnimation(0, animName, false);
                break;
            }
        }
    }

    /// <summary>
    /// Lights the next star in starGrid. Calls alternate between a half star and a full star.
    /// </summary>
    private void RefreshScore() //점수 갱신
    {
        Spine.Unity.SkeletonAnimation saScore = starGrid.transform.GetChild(starIndex).GetComponent<Spine.Unity.SkeletonAnimation>();
        saScore.gameObject.SetActive(true);
        soundManager.PlaySFX("Sounds/effect/get_star");

        // First call of a pair: plays the half-star intro, then loops after about 1.37 s.
        if (!isHalfStar)
        {
            isHalfStar = true;
            saScore.state.SetAnimation(0, "start2", false);
            saScore.state.AddAnimation(0, "loop2", true, 1.367f);
        }
        else
        {
            isHalfStar = false;
            // Second call of a pair: the half star just before this child is hidden after a
            // second, leaving only the full star shown.
            GameObject imgScorePre = starGrid.transform.GetChild(starIndex - 1).gameObject;
            StartCoroutine(PreStarEnable(imgScorePre));
            saScore.state.SetAnimation(0, "start", false);
            saScore.state.AddAnimation(0, "loop", true, 1.367f);
        }

        // This advances past the child just used, so the grid needs two children for each step
        // that reaches a full star.
        starIndex++;
    }

    /// <summary>
    /// WaitForSeconds follows timeScale, so while the game is paused the half star stays visible
    /// until play resumes.
    /// </summary>
    private IEnumerator PreStarEnable(GameObject imgScorePre)
    {
        yield return new WaitForSeconds(1);
        imgScorePre.SetActive(false);
    }

    private void RefreshBrushCount() //양치 횟수 갱신
    {
        // The label is hidden during the rinse and result setup, so the count is not written while
        // it is off.
        if (lblCount != null && !lblCount.gameObject.activeSelf)
        {
            return;
        }

        lblCount.text = brushCount.ToString();
    }

    /// <summary>
    /// Freezes the session: timeScale 0 stops Update's deltaTime countdown and every WaitForSeconds
    /// in the step coroutines.
    /// </summary>
    public void btnPause_Click()
    {
        if (isPause)
        {
            return;
        }

        isPause = true;
        StartCoroutine(ShowPopup(panelPause.gameObject, "Panel - BlackMask(Clone)"));

        Time.timeScale = 0;
    }

    //finish pause
    public void btnResume_Click()
    {
        // Resume must restore timeScale to 1, otherwise the timer and coroutines stay frozen.
        ClosePopup();
        isPause = false;

        Time.timeScale = 1;
    }

    //Move to start scene
    public void btnGoMain_Click()
    {
        ClosePopup();
        // Restores normal time before leaving, so a paused session does not carry timeScale 0 into
        // the main scene.
        Time.timeScale = 1;
        // Setting isGameEnd stops the timer and strokes before the scene unloads.
        isGameEnd = true;

        // Drops the device link only if one exists, and clears the flag to match.
        if (Singleton<GameManager>.Instance.isConnected)
        {
            Singleton<GameManager>.Instance.bdBluetooth.DisconnectDevice();
            Singleton<GameManager>.Instance.isConnected = false;
        }

        // Switches to the main scene.
        Singleton<SceneManager>.Instance.LoadLevel("MainScene");
    }

    public void btnQuit()
    {
        Application.Quit();
    }

    #endregion


    #region CoRoutine

    /// <summary>
    /// Sets up one step and, at the end, sets isGameReady so Update runs that step's timer. With no
    /// argument it uses curStep. Update restarts it after each timeout; the ready case starts it
    /// itself.
    /// </summary>
    private IEnumerator ProcessStep(int newStep = -1)
    {
        if (newStep == -1)
        {
            newStep = curStep;
        }

        // Only steps 1 to 10 have a label and a duration. The ready and result steps skip this
        // block, which also keeps stepTimer from being indexed past its end at step 11.
        if (newStep > 0 && newStep <= stepText.Length)
        {
            // Step n shows stepText[n-1], looked up in the language database.
            lblInfo.text = languageManager.RawTextDatabase[stepText[newStep - 1]];

            brushCount = 0;
            // Adds the previous step's provisional points; for step 10 these are the tongue's
            // points.
            score += tempScore;
            tempScore = 0;
            isScoreAdded = false;
            RefreshBrushCount();

            // Update has already advanced curTimerIndex, so this is the new step's duration.
            curTimer = stepTimer[curTimerIndex];
            lblTimer.text = curTimer.ToString("N0");
        }

        // Hides every area first, so only the case below decides which one is shown.
        imgPoint_OuterBottom.gameObject.SetActive(false);
        imgPoint_OuterTop.gameObject.SetActive(false);
        imgPoint_InnerTop.gameObject.SetActive(false);
        imgPoint_InnerBottom.gameObject.SetActive(false);
        imgPoint_FrontTopLeft.gameObject.SetActive(false);
        imgPoint_FrontTopRight.gameObject.SetActive(false);
        imgPoint_FrontBottomLeft.gameObject.SetActive(false);
        imgPoint_FrontBottomRight.gameObject.SetActive(false);
        imgPoint_Tongue.gameObject.SetActive(false);

        Spine.Unity.SkeletonAnimation saBrushSA = null;

        switch (newStep)
        {
            //준비 : 대기
            //news - "걱정 마세요! 치카치카는\n제가 도와줄게요"
            case 0:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/2");

                saReady.gameObject.SetActive(true);
                imgChar.GetComponents<TweenPosition>()[0].enabled = true;
                // Waits for the intro voice and character tween before showing the in-game UI.
                yield return new WaitForSeconds(4.1f);
                panelUI.gameObject.SetActive(true);
                // Set before the connection wait, so Update can raise the connect popup while the
                // loop below polls.
                isGameReady = true;
                while (!Singleton<GameManager>.Instance.isConnected)
                {
                    yield return null;
                }

                // Step 1 starts only after the device is connected.
                curStep++;
                StartCoroutine(ProcessStep());

                break;

            //1. 바깥쪽(아래)
            //news - "먼저 바깥쪽부터 해볼까요?"
            case 1:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/3");

                imgPoint_OuterBottom.gameObject.SetActive(true);
                saBrushSA = imgPoint_OuterBottom.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();
                // The brush sweep spans the step minus one second, matching how long Update's
                // truncated countdown lasts. For a 15 s step it takes 14 s.
                saBrushSA.GetComponent<TweenPosition>().duration = stepTimer[curTimerIndex] - 1;

                AddCells();

                // Step 1 has no extra delay, so the sweep starts at once.
                saBrushSA.GetComponent<TweenPosition>().enabled = true;

                break;

            //news - "이번에는 바깥쪽을 닦아줄게요"
            case 2:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/4");

                //2. 바깥쪽(위)
                imgPoint_OuterTop.gameObject.SetActive(true);
                saBrushSA = imgPoint_OuterTop.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();
                saBrushSA.GetComponent<TweenPosition>().duration = stepTimer[curTimerIndex] - 1;

                AddCells();

                // Gives the voice cue a head start. The timer stays frozen during this wait
                // because isGameReady is still false.
                yield return new WaitForSeconds(2);
                saBrushSA.GetComponent<TweenPosition>().enabled = true;

                break;

            //3. 안쪽(위)
            //news - "입을 다운 후 칫솔을 입안에 넣어주세요"
            //news - "안쪽을 닦아볼까요?"
            case 3:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/5");

                // The character swap finishes before the inner area appears.
                yield return StartCoroutine(ChangeChar(imgChar, imgCharOutside));

                imgPoint_InnerTop.gameObject.SetActive(true);
                saBrushSA = imgPoint_InnerTop.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();
                TweenPosition[] twPos = saBrushSA.GetComponents<TweenPosition>();

                // Three chained sweeps over quarter, half and quarter of the step minus one
                // second. For a 15 s step these are 3.5 s, 7 s and 3.5 s, 14 s in total.
                twPos[0].duration = (stepTimer[curTimerIndex] - 1f) / 4f;
                twPos[1].duration = (stepTimer[curTimerIndex] - 1f) / 2f;
                twPos[2].duration = (stepTimer[curTimerIndex] - 1f) / 4f;
                AddCells();
                yield return new WaitForSeconds(2);
                // Each sweep's finish starts the next; only the first is enabled directly.
                EventDelegate eventDelegate = new EventDelegate(twPos[1], "PlayForward");
                twPos[0].AddOnFinished(eventDelegate);
                eventDelegate = new EventDelegate(twPos[2], "PlayForward");
                twPos[1].AddOnFinished(eventDelegate);
                twPos[0].enabled = true;

                break;

            //4. 안쪽(아래)
            //news - "이번에는 안쪽을 닦아볼까요?"
            case 4:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/6");

                imgPoint_InnerBottom.gameObject.SetActive(true);
                saBrushSA = imgPoint_InnerBottom.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();
                TweenPosition[] twPos2 = saBrushSA.GetComponents<TweenPosition>();

                twPos2[0].duration = (stepTimer[curTimerIndex] - 1f) / 4f;
                twPos2[1].duration = (stepTimer[curTimerIndex] - 1f) / 2f;
                twPos2[2].duration = (stepTimer[curTimerIndex] - 1f) / 4f;

                AddCells();

                yield return new WaitForSeconds(2);
                EventDelegate eventDelegate2 = new EventDelegate(twPos2[1], "PlayForward");
                twPos2[0].AddOnFinished(eventDelegate2);
                eventDelegate2 = new EventDelegate(twPos2[2], "PlayForward");
                twPos2[1].AddOnFinished(eventDelegate2);
                twPos2[0].enabled = true;
                break;

            //5. 전면(1)
            //news - "이제 평평한 곳을 닦아볼게요"
            case 5:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/10");

                if (userInfo["gender"].AsInt == 0)
                {
                    imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_1";
                }
                else
                {
                    imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "girl_1";
                }

                // The front view is placed before the fade back to it.
                imgChar.transform.localPosition = new Vector3(0, -50, 0);

                yield return StartCoroutine(ChangeChar(imgCharOutside, imgChar));

                imgPoint_FrontBottomLeft.gameObject.SetActive(true);
                saBrushSA = imgPoint_FrontBottomLeft.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();

                AddCells();

                yield return new WaitForSeconds(2);
                saBrushSA.GetComponent<TweenPosition>().enabled = true;
                break;

            //6. 전면(2)
            //news - "여기도 꼼꼼히 닦아볼게요"
            case 6:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/11");

                imgPoint_FrontBottomRight.gameObject.SetActive(true);
                saBrushSA = imgPoint_FrontBottomRight.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();

                AddCells();

                yield return new WaitForSeconds(2);
                saBrushSA.GetComponent<TweenPosition>().enabled = true;
                break;

            //7. 전면(1)
            //news - "이번엔 윗니 차례에요"
            case 7:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/13");

                imgPoint_FrontTopLeft.gameObject.SetActive(true);
                saBrushSA = imgPoint_FrontTopLeft.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();

                AddCells();

                yield return new WaitForSeconds(2);
                saBrushSA.GetComponent<TweenPosition>().enabled = true;
                break;

            //8. 전면(2)
            //news - "끝으로 평평한 이 부분을 닦아볼게요"
            case 8:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/12");

                imgPoint_FrontTopRight.gameObject.SetActive(true);
                saBrushSA = imgPoint_FrontTopRight.Find("imgBrush").GetComponent<Spine.Unity.SkeletonAnimation>();

                AddCells();

                yield return new WaitForSeconds(2);
                saBrushSA.GetComponent<TweenPosition>().enabled = true;
                break;

            //9. 혀(횟수X)
            //news - "이제 혀즛케서 닦아볼게요"
            case 9:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/9");

                // Restores the count, brush icon and score bar, and hides the rinse panel, before
                // the tongue step.
                lblCount.gameObject.SetActive(true);
                spBrush.SetActive(true);
                saScoreBar.SetActive(true);
                panelGargle.gameObject.SetActive(false);
                // Waits one frame so these activations take effect before the character change.
                yield return null;

                if (userInfo["gender"].AsInt == 0)
                {
                    imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_1";
                }
                else
                {
                    imgChar.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "girl_1";
                }

                imgChar.transform.localPosition = new Vector3(0, -50, 0);

                yield return StartCoroutine(ChangeChar(imgCharOutside, imgChar));

                imgPoint_Tongue.gameObject.SetActive(true);
                AddCells();

                yield return new WaitForSeconds(2);
                break;
            //news - "음~ 잘했어요! 1·2·3 칫솔 파이팅!"
            //영상 끝나기전까지 행구는 화면 보여주기
            case 10:
                soundManager.PlaySFX("Sounds/ment_" + Singleton<GameManager>.Instance.lang + "/7");

                // Lets the timer run during the rinse so Update can advance to the result step;
                // AddBrushCount ignores strokes here.
                isGameReady = true;

                if (userInfo["gender"].AsInt == 0)
                {
                    imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy_water_12";
                }
                else
                {
                    imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "girl_water_12";
                }

                // The rinse view is placed before it fades in.
                imgCharOutside.transform.localPosition = new Vector3(0, -350, 0);

                // Hides the counters and shows the rinse panel only after the character fade ends.
                yield return StartCoroutine(ChangeChar(imgChar, imgCharOutside));

                lblCount.gameObject.SetActive(false);
                spBrush.SetActive(false);
                saScoreBar.SetActive(false);
                panelGargle.gameObject.SetActive(true);

                // The short gargle plays at 1 s and the long one at 6.3 s.
                yield return new WaitForSeconds(1f);
                soundManager.PlaySFX("Sounds/effect/gargle_short");

                yield return new WaitForSeconds(5.3f);
                soundManager.PlaySFX("Sounds/effect/gargle_long");

                // Pads the rinse to stepTimer[9] seconds in total after the fade. For a 12 s rinse
                // the last wait is 12 - 1 - 5.3 = 5.7 s.
                yield return new WaitForSeconds(stepTimer[newStep - 1] - 1 - 5.3f);
                break;

            //(입을 다문다음)내 모습 화면 출력하면서 결과창 보여주기
            case 11:
                // Result view: the plain boy or girl animation.
                if (userInfo["gender"].AsInt == 0)
                {
                    imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "boy";
                }
                else
                {
                    imgCharOutside.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName = "girl";
                }

                yield return new WaitForSeconds(1f);

                lblCount.gameObject.SetActive(true);
                spBrush.SetActive(true);
                saScoreBar.SetActive(true);
                panelGargle.gameObject.SetActive(false);
                yield return null;

                // Adds a 10-point bonus only when something was scored, so an empty session stays
                // at 0.
                if (score > 0)
                {
                    score += 10;
                }

                panelUI.gameObject.SetActive(false);

                panelResult.gameObject.SetActive(true);
                // The result panel takes the final score.
                panelResult.GetComponent<GameResultPanel>().Init(score);

                // Setting isGameEnd stops Update and strokes for good; the label is forced to 0.
                isGameEnd = true;
                lblTimer.text = "0";

                // The score is sent only when a network is available, as a GET request with score,
                // user id and local time as HH:mm:ss.
                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    string param = "score=" + score;
                    param = param + "&realUser_id=" + gameManager.user_id;
                    param = param + "&time=" + System.DateTime.Now.ToString("HH:mm:ss");
                    yield return StartCoroutine(httpRequest.SendData(DefineClass.PROJECT_URL + "/score/submitScore", param, null, true, "GET"));

                    httpRequest.ParseResult(ref resultCode, ref resultData);

                    // Any result code other than success shows a localized OK message box; the
                    // session stays ended.
                    if (resultCode != DefineClass.SUCCESS)
                    {
                        StartCoroutine(MessageBox(languageManager.RawTextDatabase["네트워크 오류입니다"], THEGUILIB.DefineClass.MessageBoxType.MB_OK, "예", "아니요", null));
                    }
                }

                break;
        }

        // After the rinse's index is used up (the result step), isGameReady stays false so nothing
        // restarts.
        if (curTimerIndex >= stepTimer.Length)
        {
            yield break;
        }

        // The step is set up, so Update may now count down and AddBrushCount may accept strokes.
        isGameReady = true;
    }

    /// <summary>
    /// Cross-fades two Spine characters through skeleton alpha, then hides the old one. It follows
    /// deltaTime, so pausing halts it.
    /// </summary>
    private IEnumerator ChangeChar(GameObject current, GameObject next)
    {
        Spine.Unity.SkeletonAnimation saCurrent = current.GetComponent<Spine.Unity.SkeletonAnimation>();
        Spine.Unity.SkeletonAnimation saNext = next.GetComponent<Spine.Unity.SkeletonAnimation>();

        // Fixed start values, so the fade begins from fully shown to fully hidden whatever state a
        // previous fade left.
        saCurrent.skeleton.a = 1f;
        saNext.skeleton.a = 0f;

        next.SetActive(true);

        const float dim = 3f;
        // Each pass lowers the old alpha by 3 per second on one frame and raises the new alpha on
        // the next frame, so the swap takes about two thirds of a second.
        while (saCurrent.skeleton.a > 0)
        {
            float newAlpha = saCurrent.skeleton.a - dim * Time.deltaTime;

            if (newAlpha < 0)
            {
                newAlpha = 0;
            }
            saCurrent.skeleton.a = newAlpha;
            yield return null;

            newAlpha = saNext.skeleton.a + dim * Time.deltaTime;

            if (newAlpha > 1)
            {
                newAlpha = 1;
            }
            saNext.skeleton.a = newAlpha;
            yield return null;
        }

        // Forced to 1 in case the fade-in had not quite reached full when the fade-out hit 0.
        saNext.skeleton.a = 1f;
        current.SetActive(false);
    }


    /// <summary>
    /// Called through the subscription made in Start; it asks GameManager to reapply its
    /// language-specific objects.
    /// </summary>
    private void OnLanguageChanged(LanguageManager languageManager)
    {
        Singleton<GameManager>.Instance.ApplyLangObjects();
    }

    #endregion
}
