using UnityEngine;

/// <summary>
/// The player's ball. Once started it rolls forward and is steered sideways by the horizontal keys
/// or a drag; it falls when it leaves the track or meets an obstacle, and passes the level at the
/// level's length. Its rank counts the rival balls of the level that are ahead of it.
/// </summary>
public class MoveBallPlayer : MonoBehaviour
{
    private const int PlayerLayer = 15;
    private const int RoadProbeLayer = 26;
    private const float Speed = 15f;
    private const float SideSpeed = 10f;
    private const float DragSpeed = 0.05f;
    private const float TrackHalfWidth = 10f;

    private SEHCharacterSkill mCharacterSkill;
    private float mCurDis;
    private int mRankNum = 1;
    private float mLevelLength;
    private float[] mRivalSpeed;
    private float mRunTime;
    private bool mStarted;
    private bool mRun;
    private bool mPass;
    private int mReviveCount;

    public SEHCharacterSkill pCharacterSkill { get { return mCharacterSkill; } }
    public float pCurDis { get { return mCurDis; } }
    public int pRankNum { get { return mRankNum; } }

    /// <summary>
    /// The ball with its trigger (player layer), its road-point probe and its skills; playerCount
    /// balls race, the others at speeds drawn around the ball's.
    /// </summary>
    public void Init(float levelLength, int playerCount)
    {
        gameObject.layer = PlayerLayer;
        gameObject.AddComponent<Rigidbody>().isKinematic = true;
        gameObject.AddComponent<SphereCollider>().isTrigger = true;
        GameObject probe = new GameObject("RoadProbe");
        probe.layer = RoadProbeLayer;
        probe.transform.parent = transform;
        probe.transform.localPosition = Vector3.zero;
        probe.AddComponent<SphereCollider>().isTrigger = true;
        mCharacterSkill = gameObject.AddComponent<SEHCharacterSkill>();

        mLevelLength = levelLength;
        mRivalSpeed = new float[playerCount - 1];
        for (int i = 0; i < mRivalSpeed.Length; i++)
        {
            mRivalSpeed[i] = Random.Range(0.8f, 1.1f) * Speed;
        }
    }

    /// <summary>The race's car already has its skills.</summary>
    void Awake()
    {
        mCharacterSkill = GetComponent<SEHCharacterSkill>();
    }

    public void StartRun()
    {
        mStarted = true;
        mRun = true;
    }

    void Update()
    {
        if (!mStarted || mPass)
        {
            return;
        }
        float dt = Time.deltaTime;
        mRunTime += dt;
        if (mRun)
        {
            float side = Input.GetAxis("Horizontal") * SideSpeed * dt;
            if (Input.touchCount > 0)
            {
                side += Input.GetTouch(0).deltaPosition.x * DragSpeed;
            }
            transform.position += new Vector3(side, 0f, Speed * dt);
            mCurDis += Speed * dt;
        }
        UpdateRank();
        if (!mRun)
        {
            return;
        }
        if (Mathf.Abs(transform.position.x) > TrackHalfWidth)
        {
            Fail();
        }
        else if (mCurDis >= mLevelLength)
        {
            SetPassGame(true);
        }
    }

    private void UpdateRank()
    {
        int rank = 1;
        foreach (float speed in mRivalSpeed)
        {
            if (speed * mRunTime > mCurDis)
            {
                rank++;
            }
        }
        mRankNum = rank;
    }

    void OnTriggerEnter(Collider other)
    {
        if (mRun && other.gameObject.layer == (int)EItemLayer.Obstacle)
        {
            Fail();
        }
    }

    /// <summary>
    /// The ball falls: the first time a revive is offered, after that the run is lost.
    /// </summary>
    private void Fail()
    {
        mRun = false;
        mCharacterSkill.Dead(true);
        if (MBPlayerData.Instance.pVibrate != 0)
        {
            Handheld.Vibrate();
        }
        if (mReviveCount == 0)
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBRevivePanel2>().Show();
        }
        else
        {
            QQKPUIManager.Instance.CreateAndGetUIPage<MBRevivePanel>().Show();
        }
    }

    /// <summary>
    /// Back on the middle of the track, rolling on.
    /// </summary>
    public void Revive()
    {
        mReviveCount++;
        transform.position = new Vector3(0f, transform.position.y, transform.position.z);
        mCharacterSkill.Dead(false);
        mRun = true;
    }

    /// <summary>
    /// The level is passed (at its length, or by a finish prop): the ball stops and the end panel
    /// shows.
    /// </summary>
    public void SetPassGame(bool pass)
    {
        if (pass == mPass)
        {
            return;
        }
        mPass = pass;
        if (pass)
        {
            mRun = false;
            mCharacterSkill.Stop(true);
            QQKPUIManager.Instance.CreateAndGetUIPage<MBEndPanel>().Show();
        }
    }
}
