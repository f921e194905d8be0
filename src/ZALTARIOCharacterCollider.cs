/*
 * Keeps the player's CharacterController and three trigger boxes (front, left side, right side) in
 * step with a low roll pose. Start finds the trigger children, gives them the SEHCharacter, and
 * saves their original shapes into ZALTARIOCharacterColliderData. SetRollStatus shrinks everything
 * to fixed small sizes and ResetRollStatus restores the saved values, so Start must run before
 * either one. The class also spawns trigger children that link an SEHAIPlayer to this character,
 * and it switches the trigger children on and off.
 */
using UnityEngine;

/// <summary>
/// Saved copy of the controller's and trigger boxes' original shape, filled once in Start and read
/// back by ResetRollStatus.
/// </summary>
public class ZALTARIOCharacterColliderData
{
    public Vector3 center;
    public float radius;
    public float height;

    public Vector3 frontPos;
    public Vector3 frontCenter;
    public Vector3 frontSize;
    
    public Vector3 LSidePos;
    public Vector3 LSideCenter;
    public Vector3 LSideSize;

    public Vector3 RSidePos;
    public Vector3 RSideCenter;
    public Vector3 RSideSize;
}

public class ZALTARIOCharacterCollider : MonoBehaviour
{
    private SEHCharacter m_character;
    /// <summary>
    /// Child objects found by name in Start; only the front and side ones are switched by the
    /// Active methods.
    /// </summary>
    private GameObject m_LSideTriggerObj;
    private GameObject m_RSideTriggerObj;
    private GameObject m_FrontTriggerObj;
    private GameObject m_PropTriggerObj;
    private GameObject m_GroundTriggerObj;

    /// <summary>
    /// Box colliders on the front and side children, resized by SetRollStatus and restored by
    /// ResetRollStatus.
    /// </summary>
    private BoxCollider m_FrontBoxCol;
    private BoxCollider m_LSideCol;
    private BoxCollider m_RSideCol;

    private CharacterController m_controller;
    private ZALTARIOCharacterColliderData m_characterControllerData;
    // Use this for initialization
    void Start () 
    {
        // Each Find expects a direct child with exactly that name. A missing child makes
        // .gameObject throw, which leaves the later fields unset.
        m_character = this.GetComponent<SEHCharacter>();
        m_controller = this.gameObject.GetComponent<CharacterController>();
        
        m_LSideTriggerObj = this.transform.Find( "LeftSideTrigger" ).gameObject;
        m_RSideTriggerObj = this.transform.Find( "RightSideTrigger" ).gameObject;
        m_FrontTriggerObj = this.transform.Find( "FrontTrigger" ).gameObject;
        m_PropTriggerObj = this.transform.Find( "PropTrigger" ).gameObject;
        m_GroundTriggerObj = this.transform.Find( "GroundTrigger" ).gameObject;

        m_FrontBoxCol = m_FrontTriggerObj.GetComponent<BoxCollider>();
        m_LSideCol = m_LSideTriggerObj.GetComponent<BoxCollider>();
        m_RSideCol = m_RSideTriggerObj.GetComponent<BoxCollider>();

        // The front and side trigger scripts receive the same character reference.
        m_FrontTriggerObj.GetComponent<FrontTrigger>().SetCharacter( m_character );
        m_LSideTriggerObj.GetComponent<LeftSideTrigger>().SetCharacter( m_character );
        m_RSideTriggerObj.GetComponent<RightSideTrigger>().SetCharacter( m_character );

        // Taken before any roll, so the values are the object's own settings; BoxCollider center
        // and size are local to each trigger object.
        m_characterControllerData = new ZALTARIOCharacterColliderData();
        
        m_characterControllerData.center = m_controller.center;
        m_characterControllerData.height = m_controller.height;
        m_characterControllerData.radius = m_controller.radius;

        m_characterControllerData.frontPos = m_FrontBoxCol.transform.localPosition;
        m_characterControllerData.frontCenter = m_FrontBoxCol.center;
        m_characterControllerData.frontSize = m_FrontBoxCol.size;

        m_characterControllerData.LSidePos = m_LSideCol.transform.localPosition;
        m_characterControllerData.LSideCenter = m_LSideCol.center;
        m_characterControllerData.LSideSize = m_LSideCol.size;

        m_characterControllerData.RSidePos = m_RSideCol.transform.localPosition;
        m_characterControllerData.RSideCenter = m_RSideCol.center;
        m_characterControllerData.RSideSize = m_RSideCol.size;
    }
    
    // Update is called once per frame
    void Update () 
    {
	
    }

    /// <summary>
    /// Flattens the controller to height 0, centred 0.15 up, and moves each trigger box to 0.6
    /// below its object's origin with a thickness of 0.1. Local positions are left unchanged here.
    /// </summary>
    public void SetRollStatus()
    {
        m_controller.center = new Vector3( 0, 0.15f, 0 );
        m_controller.height = 0;
        m_controller.radius = 0.1f;

        m_FrontBoxCol.center = new Vector3(0, -0.6f, 0 );
        m_FrontBoxCol.size = new Vector3( 0.65f, 0.1f, 0.1f );
        
        m_LSideCol.center = new Vector3(0, -0.6f, 0 );
        m_LSideCol.size = new Vector3( 0.3f, 0.1f, 1f );

        m_RSideCol.center = new Vector3(0, -0.6f, 0 );
        m_RSideCol.size = new Vector3( 0.3f, 0.1f, 1f );
    }



    /// <summary>
    /// Writes back every value saved in Start, including the trigger objects' local positions, so
    /// any position change made elsewhere is undone as well.
    /// </summary>
    public void ResetRollStatus()
    {
        m_controller.height = m_characterControllerData.height;
        m_controller.radius = m_characterControllerData.radius;
        m_controller.center = m_characterControllerData.center;

        m_FrontBoxCol.transform.localPosition = m_characterControllerData.frontPos;
        m_FrontBoxCol.center = m_characterControllerData.frontCenter;
        m_FrontBoxCol.size = m_characterControllerData.frontSize;

        m_LSideCol.transform.localPosition = m_characterControllerData.LSidePos;
        m_LSideCol.center = m_characterControllerData.LSideCenter;
        m_LSideCol.size = m_characterControllerData.LSideSize;

        m_RSideCol.transform.localPosition = m_characterControllerData.RSidePos;
        m_RSideCol.center = m_characterControllerData.RSideCenter;
        m_RSideCol.size = m_characterControllerData.RSideSize;
    }

    /// <summary>
    /// Each call adds another child, so calling twice leaves two overlapping triggers. The 3 x 3.5
    /// x 3 box sits 3 units up and spans local heights 1.25 to 4.75.
    /// </summary>
    public void CreateAIColliderPlayer( SEHAIPlayer _aiPlayer )
    {
        GameObject gAITrigger = new GameObject( "AIColliderPlayer" );
        // Layer 31 here and layer 27 in CreateAITrigger put the two triggers on separate layers,
        // so physics layer settings can treat them differently.
        gAITrigger.layer = 31;
        gAITrigger.transform.parent = this.transform;
        gAITrigger.transform.localPosition = new Vector3( 0, 3, 0 );
        BoxCollider col  = gAITrigger.AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.size = new Vector3( 3, 3.5f, 3 );
        AIColPlayerTrigger collTrigger = gAITrigger.AddComponent<AIColPlayerTrigger>();
        collTrigger.m_aiPlayer = _aiPlayer;
    }

    /// <summary>
    /// Same geometry as CreateAIColliderPlayer, differing only in name, layer and the component
    /// that receives the SEHAIPlayer.
    /// </summary>
    public void CreateAITrigger( SEHAIPlayer _aiPlayer )
    {
        GameObject gAITrigger = new GameObject( "AITrigger" );
        gAITrigger.layer = 27;
        gAITrigger.transform.parent = this.transform;
        gAITrigger.transform.localPosition = new Vector3( 0, 3, 0 );
        BoxCollider col  = gAITrigger.AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.size = new Vector3( 3, 3.5f, 3 );
        AITrigger collTrigger = gAITrigger.AddComponent<AITrigger>();
        collTrigger.m_aiPlayer = _aiPlayer;
    }

    /// <summary>
    /// Deactivating the child object disables its collider and trigger script together.
    /// </summary>
    public void ActiveSideLeftTrigger(bool _b)
    {
        m_LSideTriggerObj.SetActive( _b );
    }

    public void ActiveSideRightTrigger(bool _b)
    {
        m_RSideTriggerObj.SetActive( _b );
    }

    public void ActiveFrontTrigger(bool _b)
    {
        m_FrontTriggerObj.SetActive( _b );
    }

    /// <summary>
    /// Covers only the front and side triggers; PropTrigger and GroundTrigger keep their current
    /// state.
    /// </summary>
    public void AllTriggerActive(bool _b)
    {
        m_FrontTriggerObj.SetActive( _b );
        m_LSideTriggerObj.SetActive( _b );
        m_RSideTriggerObj.SetActive( _b );
    }
}
