/*
 * Runs a lane-tapping rhythm mini game. After a countdown it starts looping music, spawns bubbles
 * chosen by PatternGenerator on the fixed step and moves them along each lane's Bezier curve.
 * Touch taps are scored against progress windows around a hit point. InitMinigame must run first:
 * it builds the generator, the per-lane pools, the mover list and the countdown, then schedules
 * spawning. Update reads touches and refreshes the lives and accuracy shown by the current
 * MusicMinigameState. Empty taps and bubbles that reach the end of a lane lower the combo and
 * count as misses, which can push CompleteGameState.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Common.Managers;

public class MusicMiniGame : MonoBehaviour
{
    /// <summary>
    /// Spline progress that the score windows are scaled around. Each getXRange multiplies it by a
    /// down factor and an up factor from DataManager, so factors 0.9 and 1.1 give a window from
    /// 0.7605 to 0.9295 of the lane.
    /// </summary>
    private const float splineHitCenter = 0.845f;

    private struct FloatPair
    {
        public float smaller;
        public float bigger;

        public FloatPair(float smaller, float bigger)
        {
            this.smaller = smaller;
            this.bigger = bigger;
        }

        /// <summary>
        /// Both bounds are exclusive, so a progress exactly on either edge is outside the window.
        /// </summary>
        public bool isInside(float value)
        {
            return value > smaller && value < bigger;
        }
    }
    /// <summary>
    /// Counts taps that hit a bubble; together with missClicks it forms the accuracy percentage
    /// shown each frame.
    /// </summary>
    public int hits = 0;
    /// <summary>
    /// Counts only taps that found no bubble in the good window; bubbles that run off the lane do
    /// not add to it.
    /// </summary>
    public int missClicks = 0;
    #region members
    public GameObject goodComboTextPrefab;
    public GameObject greatComboTextPrefab;
    public GameObject perfectComboTextPrefab;

    private GameObject goodComboText;
    private GameObject greatComboText;
    private GameObject perfectComboText;
    /// <summary>
    /// Current combo tier. Only UpgradeCombo and DegreadeCombo change it, and both also swap the
    /// visible combo text.
    /// </summary>
    private ComboEnum currentComboCounterLevel;

    /// <summary>
    /// Consecutive hits since the last tier change or miss; every upgrade and every degrade resets
    /// it to 0.
    /// </summary>
    private int hitsWithoutMissOnThisLevel = 0;

    public MusicObjectGenerator musicObjectGenerator;
    public List<GameObject> lanes;
    public List<GameObject> lanesModels;
    /// <summary>
    /// Bubbles in flight. AddNewObjectToLane adds to it, and RemoveTransform takes bubbles out,
    /// either on a hit or when a bubble reaches the end.
    /// </summary>
    private List<MoveOnLane> movingTransforms;
    private PatternGenerator patternGenerator;

    public List<GameObject> buttons;

    public float countdownTime = 3f;
    public GameObject countdownTextPrefab;
    GameObject countdownTextInstance;
    Action<float> onMusicgameFinish;
    public float startArc = 0.6f;
    public float arcTanMul = 0.2f;
    public float arcusMultiplicator = 1.0f;

    /// <summary>
    /// Duration in scaled time, not seconds: movers receive fixedDeltaTime times speedMul, so at
    /// the starting speed of 0.6 a bubble needs 3 / 0.6 = 5 seconds to cross.
    /// </summary>
    private float bubbleTravelTime
    {
        get
        {
            return 3.0f;
        }
    }

    private float _currentScore;

    private PatternGenerator.AllPaternsInfo tracksInfo;

    private float currentScore
    {
        get { return _currentScore; }
        set { _currentScore = value; }
    }

    /// <summary>
    /// Counts misses of any kind, from empty taps and from bubbles that reach the end of a lane.
    /// </summary>
    int missCount = 0;
    bool musicGameStarted;
    bool finishInvoked;
    float timeRunning = 0;
    /// <summary>
    /// Recomputed every fixed step in MoveItems before it is read, so the initial 0.5 is
    /// overwritten.
    /// </summary>
    float speedMul = 0.5f;
    Vector3 maxRotation = new Vector3(0, 0, 360);
    #endregion

    #region functions
    #region setup & init
    void Start()
    {
        CreateTexts();
    }

    void CreateTexts()
    {
        goodComboText = CreateText(goodComboTextPrefab);
        greatComboText = CreateText(greatComboTextPrefab);
        perfectComboText = CreateText(perfectComboTextPrefab);
    }

    GameObject CreateText(GameObject toInstatinate)
    {
        GameObject o = Instantiate(toInstatinate);
        // Assigning the parent this way keeps the text's world position; the scale is then forced
        // back to one.
        o.transform.parent = gameObject.transform;
        o.transform.localScale = Vector3.one;
        return o;
    }

    public void InitMinigame(Action<float> onFinish = null)
    {
        // The order matters: the generator and mover list must exist before spawning, and
        // InitCountdowner must run before StartMinigame, which animates the countdown object it
        // creates.
        onMusicgameFinish = onFinish;
        patternGenerator = new PatternGenerator();
        tracksInfo = patternGenerator.Init(1);
        // Builds one bubble pool and one particle pool per lane, counted from the lanes list.
        musicObjectGenerator.Init(lanes.Count);
        movingTransforms = new List<MoveOnLane>();
        currentScore = 0;

        missCount = 0;
        musicGameStarted = false;

        InitButtons();

        InitCountdowner();

        // Calling InitMinigame therefore also starts the countdown; spawning begins countdownTime
        // seconds later.
        StartMinigame();

    }

    void InitCountdowner()
    {
        countdownTextInstance = Instantiate(countdownTextPrefab);
        // Attaches to the first Canvas found in the scene; zeroing both offsets stretches the text
        // to its anchors.
        Canvas c = FindObjectOfType<Canvas>();
        countdownTextInstance.transform.SetParent(c.transform);
        countdownTextInstance.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        countdownTextInstance.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        countdownTextInstance.transform.localPosition = countdownTextInstance.transform.localPosition.WithZ(0);
        countdownTextInstance.transform.localScale = Vector3.one;
    }

    public void InitButtons()
    {
        int i = 0;
        foreach (var button in buttons)
        {
            // The lane index is the button's position in the list, so the buttons must be ordered
            // like the lanes.
            button.GetComponent<MusicGameButton>().lane = i;
            i++;
        }
    }

    public void StartMinigame()
    {
        countdownTextInstance.GetComponent<MiniGameTextAnimator>().StartCountdown();
        // Invoke calls by method name, so StartSpawning must keep this exact name.
        Invoke("StartSpawning", this.countdownTime);
    }
    #endregion
    #region gameplay

    void StartSpawning()
    {
        musicGameStarted = true;
        CreateMusic();
    }

    void CreateMusic()
    {
        AudioClip ac = AudioClipsList.instance.GetClip("pet_party_new_v1");
        GameObject audioObject = new GameObject("Music");
        audioObject.transform.position = Vector3.zero;
        var audioSource = audioObject.AddComponent<AudioSource>();
        audioSource.clip = ac;
        audioSource.loop = true;
        // A disabled sound setting mutes the clip instead of skipping playback, and the setting is
        // read only once, here.
        audioSource.volume = Manager.Get<SoundsManager>().soundEnabled ? 1 : 0;
        audioSource.Play();
    }

    void AddNewObjectToLane(int laneIndex)
    {
        // Lane indexes outside the lanes list are ignored. lanesModels is indexed too, so it must
        // be at least as long as lanes.
        if ((lanes.Count > laneIndex) && (laneIndex >= 0))
        {
            lanesModels[laneIndex].GetComponent<Animator>().SetTrigger("spawn");
            GameObject o = musicObjectGenerator.GetObjectForLane(laneIndex, lanes[laneIndex]);
            movingTransforms.Add(new MoveOnLane(laneIndex, lanes[laneIndex].GetComponent<BezierCurve>(), o, bubbleTravelTime));
        }
    }

    void onClick(int laneIndex)
    {
        lanesModels[laneIndex].GetComponent<Animator>().SetTrigger("glow");
        FindNearestTransformOnLane(laneIndex);
    }

    void FindNearestTransformOnLane(int laneIndex)
    {
        // Among the bubbles on the tapped lane whose progress lies inside the good window, picks
        // the one furthest along, the one closest to the end of the lane.
        float maxProgressValue = float.MinValue;
        MoveOnLane toHit = null;
        foreach (var lane in movingTransforms)
        {
            if (lane.laneIndex == laneIndex)
            {
                if (lane.currentProgress > maxProgressValue)
                {
                    if (getGoodRange().isInside(lane.currentProgress))
                    {
                        toHit = lane;
                        maxProgressValue = lane.currentProgress;
                    }
                }
            }
        }

        if (toHit != null)
        {
            musicObjectGenerator.GetParticlesForBubble(laneIndex, toHit.movingObject.transform.position);
            HitEffect(laneIndex, toHit.currentProgress);
            RemoveTransform(toHit);
        }
        else
        {
            // No bubble was in the window: the tap costs music_game_miss_cost and counts as a miss
            // through DegreadeCombo, which can end the game.
            missClicks++;
            currentScore -= DataManager.Instance.music_game_miss_cost;
            DegreadeCombo();
        }
    }

    void HitEffect(int laneIndex, float value)
    {
        // The combo check runs before scoring, so the tier text can change on the same hit that is
        // being scored.
        hits++;
        hitsWithoutMissOnThisLevel++;
        CheckCombo();

        Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("m_1"));

        lanesModels[laneIndex].GetComponent<Animator>().SetTrigger("hitGood");
        // Tiers are tested perfect first, then great, else good. Only values that passed the good
        // window arrive here, so any part of the perfect or great window outside it never scores.
        FloatPair range_perfect = getPerfectRange();
        if (range_perfect.isInside(value))
        {
            currentScore += DataManager.Instance.music_game_perfect_hit_value;
        }
        else
        {
            if (getGreatRange().isInside(value))
            {
                currentScore += DataManager.Instance.music_game_great_hit_value;
            }
            else
            {
                currentScore += DataManager.Instance.music_game_good_hit_value;
            }
        }

    }

    void CheckCombo()
    {
        // With need_for_next_combo at 5, the fifth hit in a row upgrades the tier and the streak
        // restarts from 0.
        if (hitsWithoutMissOnThisLevel >= DataManager.Instance.need_for_next_combo)
        {
            UpgradeCombo();
        }
    }

    FloatPair getPerfectRange()
    {
        return new FloatPair(splineHitCenter * DataManager.Instance.music_game_perfect_range_down, splineHitCenter * DataManager.Instance.music_game_perfect_range_up);
    }

    FloatPair getGoodRange()
    {
        return new FloatPair(splineHitCenter * DataManager.Instance.music_game_good_range_down, splineHitCenter * DataManager.Instance.music_game_good_range_up);
    }

    FloatPair getGreatRange()
    {
        return new FloatPair(splineHitCenter * DataManager.Instance.music_game_great_range_down, splineHitCenter * DataManager.Instance.music_game_great_range_up);
    }


    void Update()
    {
        if (musicGameStarted)
        {
            HandleMouseDown();
            // The cast yields null when another state is current, and then the HUD is not updated.
            MusicMinigameState ms = Manager.Get<StateMachineManager>().currentState as MusicMinigameState;
            if (ms != null)
            {
                ms.ShowLifes(3 - missCount);
                // Shown as a floored percentage; before the first tap it is 0.
                int value = (int)Mathf.Floor((float)hits / Mathf.Max(1, missClicks + hits) * 100);
                // For 7 hits and 3 empty taps this shows 70; bubbles that pass unhit do not lower
                // it.
                ms.ShowHitsNumber(hits, value);
            }
        }
    }


    void FixedUpdate()
    {
        // Movement and spawning run on the fixed step, so their pace does not depend on the frame
        // rate.
        MoveItems();
    }

    void MoveItems()
    {
        if (musicGameStarted)
        {
            // An arctangent ramp: speed starts at startArc and rises toward startArc +
            // arcusMultiplicator * π/2. With the defaults it is 0.6 at the start, about 1.39 after
            // 5 seconds (atan 1 ≈ 0.785), and approaches about 2.17.
            speedMul = arcusMultiplicator * Mathf.Atan(timeRunning * arcTanMul) + startArc;
            // Pattern time uses the same scaled step, so spawns speed up together with movement.
            CreateItemsFromPattern(Time.fixedDeltaTime * speedMul);
            // Finished movers are collected and removed after the loop, because removing from
            // movingTransforms inside the foreach would throw.
            List<MoveOnLane> toRemove = new List<MoveOnLane>();
            foreach (var lane in movingTransforms)
            {
                if (!lane.ended)
                {
                    if (lane.Do(Time.fixedDeltaTime * speedMul))
                    {
                        toRemove.Add(lane);
                    }
                }
            }
            // Each bubble that reached the end goes back to its pool and counts as a miss.
            RemoveItems(toRemove);
            UpdateTime();
        }
    }

    void HandleMouseDown()
    {

        // Only touches in their Began phase are handled; mouse input is not read here.
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            if (touch.phase == TouchPhase.Began)
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Every collider the ray can hit must carry a MusicGameButton, since its lane
                    // is read without a check.
                    MusicGameButton mgb = hit.collider.gameObject.GetComponent<MusicGameButton>();
                    onClick(mgb.lane);
                }
            }
        }
    }

    void UpdateTime()
    {
        // Inside FixedUpdate, Unity reports Time.deltaTime as the fixed step, so this adds game
        // seconds that speedMul does not scale.
        timeRunning += Time.deltaTime;
    }

    void CreateItemsFromPattern(float deltaTime)
    {
        List<int> toSpawn = patternGenerator.CreateAtWhichLane(deltaTime);
        // A null list is taken as the end of patterns: the completed animation is scheduled after
        // one more bubble travel time and the finish one second after that, only once.
        if (toSpawn == null)
        {
            if (!finishInvoked)
            {
                finishInvoked = true;
                Invoke("FinishMusicgame", bubbleTravelTime + 1.0f);
                Invoke("ShowCompleted", bubbleTravelTime);
            }
            return;
        }

        foreach (var item in toSpawn)
        {
            AddNewObjectToLane(item);
        }
    }

    void ShowCompleted()
    {
        countdownTextInstance.GetComponent<Animator>().SetTrigger("EndLevel");
    }

    void FinishMusicgame()
    {
        // The end scheduled after the last pattern is dropped when misses end the game first.
        CancelInvoke();
        // Clearing the flag stops Update and MoveItems from doing further game work.
        musicGameStarted = false;
        // Elapsed time is rounded up to whole seconds, so 12.2 becomes 13.
        Manager.Get<StateMachineManager>().PushState<CompleteGameState>(new InitCompleteGameParams(Mathf.CeilToInt(timeRunning)));
    }



    public void RemoveItems(List<MoveOnLane> toRemove)
    {
        foreach (var mover in toRemove)
        {
            RemoveTransform(mover);
            DegreadeCombo();
        }
    }



    private void RemoveTransform(MoveOnLane mover)
    {
        movingTransforms.Remove(mover);
        // Returning a bubble to its lane pool deactivates it through MusicObjectGenerator's
        // OnPush.
        musicObjectGenerator.Push(mover.laneIndex, mover.movingObject);
    }
    #endregion

    void UpgradeCombo()
    {
        // The streak resets even at Perfect, where Next returns the same tier and nothing else
        // changes.
        hitsWithoutMissOnThisLevel = 0;
        ComboEnum newComboValue = currentComboCounterLevel.Next();
        if (currentComboCounterLevel != newComboValue)
        {
            // Meh maps to no text, so these null checks skip hiding or showing anything for that
            // tier.
            GameObject oldText = ComboLevelToText(currentComboCounterLevel);
            if (oldText != null)
            {
                oldText.GetComponent<Animator>().SetTrigger("Hide");
            }
            GameObject newText = ComboLevelToText(newComboValue);
            if (newText != null)
            {
                newText.GetComponent<Animator>().SetTrigger("Upgrade");
            }
            currentComboCounterLevel = newComboValue;
        }
    }

    void DegreadeCombo()
    {
        hitsWithoutMissOnThisLevel = 0;
        // At Meh, Previous returns Meh, so no text changes, but the miss is still counted below.
        ComboEnum newComboValue = currentComboCounterLevel.Previous();
        if (currentComboCounterLevel != newComboValue)
        {
            GameObject oldText = ComboLevelToText(currentComboCounterLevel);
            if (oldText != null)
            {
                oldText.GetComponent<Animator>().SetTrigger("Hide");
            }
            GameObject newText = ComboLevelToText(newComboValue);
            if (newText != null)
            {
                newText.GetComponent<Animator>().SetTrigger("Downgrade");
            }
            currentComboCounterLevel = newComboValue;
        }

        missCount++;
        Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("fail"));
        // Ends at the third miss, when the lives shown (3 - misses) drop to 0; later misses in the
        // same step find the game ended.
        if (missCount >= 3 && musicGameStarted)
        {
            (Manager.Get<StateMachineManager>().currentState as MusicMinigameState).ShowLifes(3 - missCount);
            FinishMusicgame();
        }
    }

    GameObject ComboLevelToText(ComboEnum comboLevel)
    {
        switch (comboLevel)
        {
            case ComboEnum.Meh:
                return null;

            case ComboEnum.Good:
                return goodComboText;

            case ComboEnum.Great:
                return greatComboText;

            case ComboEnum.Perfect:
                return perfectComboText;
        }

        return null;
    }

    /// <summary>
    /// Moves one bubble along a lane's Bezier curve over duration units of scaled time;
    /// MusicMiniGame advances it and reads its progress for scoring.
    /// </summary>
    public class MoveOnLane
    {
        float currentTime;
        float duration;
        public int laneIndex;
        public GameObject movingObject;
        BezierCurve lane;

        public MoveOnLane(int laneIndex, BezierCurve lane, GameObject movingObject, float duration)
        {
            currentTime = 0;
            this.duration = duration;
            this.movingObject = movingObject;
            this.lane = lane;
            this.laneIndex = laneIndex;
            ended = false;
        }

        public float currentProgress
        {
            get
            {
                // Runs from 0 at spawn to 1 at the end; 1.5 of 3 gives 0.5.
                return currentTime / duration;
            }
        }

        public bool ended;
        public bool Do(float deltaTime)
        {
            // Returns true only on the step that reaches duration; ended then stops MoveItems from
            // calling it again.
            currentTime += deltaTime;
            bool toRemove = false;
            if (currentTime < duration)
            {
                float progress = currentTime / duration;
                movingObject.transform.position = lane.GetPointAt(progress);
            }
            else
            {
                toRemove = ended = true;
                // When the move ends, the object is put back at the curve's start before it is
                // pooled.
                movingObject.transform.localPosition = lane.GetPointAt(0);
            }

            return toRemove;
        }
    }
    #endregion
}
