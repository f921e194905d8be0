/*
 * Spawns and switches visual effects for a character through SEHEffectManage. Init must supply the
 * parent object and the SEHCharacter first, because every method reads one of them. The Create
 * methods spawn a fresh effect for a single event and keep no reference to it. The Active methods
 * create their effect on first use, cache it in a field, and afterwards only switch it on or off.
 * Effects are parented either to m_parent or to the character's pModelObj and zeroed locally, so
 * they follow that object.
 */
using UnityEngine;

public class ZALTARIOCharacterEffect
{
	/// <summary>
	/// Cached effect instances, null until their Active method first runs; once created they are
	/// reused and are never destroyed here.
	/// </summary>
	private GameObject m_gChargeEffect;
	private GameObject m_gMagnetEffect;
	private GameObject m_gShieldEffect;	
	private GameObject m_gSpeedUpEff;
	private GameObject m_gPlaneSpeedUpEff;
	private GameObject m_gBeginSpeedUpEff;
	private GameObject m_gLittleSpeedUpEff;
	private GameObject m_gTrampolineEff;
	private GameObject m_gChangeBodyEff;
	private GameObject m_gSlowDownEff;
	private GameObject m_gLRMoveEff;
	
	/// <summary>
	/// Object that most effects attach to; its name also decides whether the side-move effect
	/// exists.
	/// </summary>
	private GameObject m_parent;
	private SEHCharacter m_character;
	
    public ZALTARIOCharacterEffect()
    {
    }

	public void Init( GameObject _parent, SEHCharacter _character )
	{
		m_parent = _parent;
		m_character = _character;
	}

	public void Update()
	{
	}

	/// <summary>
	/// Every call spawns a separate instance; this class keeps no handle to it and never removes
	/// it.
	/// </summary>
	public void CreateCoinEff()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10008", SEHEffectType.Game );
		// Parenting first and then zeroing the local transform puts the effect exactly at the
		// parent's origin and rotation, and makes it move with the parent.
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localPosition = new Vector3( 0, 0, 0 );
		gEff.transform.localEulerAngles = Vector3.zero;
	}
	
    public void CreateEatEnergyEff()
    {
        GameObject gEff = SEHEffectManage.Instance.CreateEffect( "EScene_CM_01_001", SEHEffectType.Game );
        gEff.transform.parent = m_parent.transform;
        gEff.transform.localPosition = new Vector3( 0, 0, 0 );
        gEff.transform.localEulerAngles = Vector3.zero;
    }

	public void CreateBigCoinEff()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10025", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localPosition = new Vector3( 0, 0, 0 );
		gEff.transform.localEulerAngles = Vector3.zero;
	}
	
	public void CreateGetPropEff()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10002", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localPosition = new Vector3( 0, 0, 0 );
		gEff.transform.localEulerAngles = Vector3.zero;		
	}
	
	/// <summary>
	/// The first call creates the effect even when _active is false, leaving it created but hidden.
	/// This effect attaches to the character's model, not to m_parent.
	/// </summary>
	public void ActiveSlowDownEff( bool _active )
	{
		if( m_gSlowDownEff == null )
		{
			m_gSlowDownEff = SEHEffectManage.Instance.CreateOneEffect( "EScene_CM_01_003" );
			m_gSlowDownEff.transform.parent = m_character.pModelObj.transform;
			m_gSlowDownEff.transform.localPosition = new Vector3( 0, 0, 0 );			
			m_gSlowDownEff.transform.localEulerAngles = Vector3.zero;
		}
		
		m_gSlowDownEff.SetActive( _active );
	}
	
	public void ActiveChangeBodyEffect( bool _active )
	{
		if( m_gChangeBodyEff == null )
		{
			m_gChangeBodyEff = SEHEffectManage.Instance.CreateOneEffect( "30004" );
			m_gChangeBodyEff.transform.parent = m_parent.transform;
			m_gChangeBodyEff.transform.localPosition = Vector3.zero;
			m_gChangeBodyEff.transform.localEulerAngles = Vector3.zero;
		}
		
		m_gChangeBodyEff.SetActive( _active );
	}
	
	/// <summary>
	/// Unlike the toggles built on CreateOneEffect, shield, magnet and trampoline use CreateEffect
	/// with the Game type.
	/// </summary>
	public void ActiveShieldEffect( bool _active )
	{
		if (m_gShieldEffect == null)
        {
            m_gShieldEffect = SEHEffectManage.Instance.CreateEffect("EScene_CM_01_005", SEHEffectType.Game);
            m_gShieldEffect.transform.parent = m_parent.transform;
            m_gShieldEffect.transform.localPosition = Vector3.zero;
            m_gShieldEffect.transform.localEulerAngles = Vector3.zero;
        }
		
		m_gShieldEffect.SetActive( _active );
	}
	
	public void ActiveMagnetEffect( bool _active )
	{
		if (m_gMagnetEffect == null)
        {
            m_gMagnetEffect = SEHEffectManage.Instance.CreateEffect("10005", SEHEffectType.Game);
            m_gMagnetEffect.transform.parent = m_parent.transform;
            m_gMagnetEffect.transform.localPosition = Vector3.zero;
            m_gMagnetEffect.transform.localEulerAngles = Vector3.zero;
        }
		
		m_gMagnetEffect.SetActive( _active );
	}
	
	public void ActiveLittleSpeedUpEff( bool _active )
	{
		if( m_gLittleSpeedUpEff == null )
		{
			m_gLittleSpeedUpEff = SEHEffectManage.Instance.CreateOneEffect( "30002" );
			m_gLittleSpeedUpEff.transform.parent = m_parent.transform;
			m_gLittleSpeedUpEff.transform.localPosition = new Vector3( 0, 0, 0 );
			m_gLittleSpeedUpEff.transform.localEulerAngles = Vector3.zero;
		}

		m_gLittleSpeedUpEff.SetActive( _active );		
	}
	
	public void ActivePlaneSpeedUpEff( bool _active )
	{
		if( m_gPlaneSpeedUpEff == null )
		{
			m_gPlaneSpeedUpEff = SEHEffectManage.Instance.CreateOneEffect( "30003" );
			m_gPlaneSpeedUpEff.transform.parent = m_parent.transform;
			m_gPlaneSpeedUpEff.transform.localPosition = new Vector3( 0, 0, 0 );
			m_gPlaneSpeedUpEff.transform.localEulerAngles = Vector3.zero;
		}

		m_gPlaneSpeedUpEff.SetActive( _active );
	}

	/// <summary>
	/// Loads the same effect name as ActiveSpeedUpEff but caches a separate instance under
	/// m_parent, so both can be on at once.
	/// </summary>
	public void ActiveBeginSpeedUpEff( bool _active )
	{
		if( m_gBeginSpeedUpEff == null )
		{
			m_gBeginSpeedUpEff = SEHEffectManage.Instance.CreateOneEffect( "EScene_CM_01_002" );
			m_gBeginSpeedUpEff.transform.parent = m_parent.transform;
			m_gBeginSpeedUpEff.transform.localPosition = new Vector3( 0, 0, 0 );
			m_gBeginSpeedUpEff.transform.localEulerAngles = Vector3.zero;
		}

		m_gBeginSpeedUpEff.SetActive( _active );
	}

	/// <summary>
	/// Attached to pModelObj, so it follows the model rather than m_parent.
	/// </summary>
	public void ActiveSpeedUpEff( bool _active )
	{
		if( m_gSpeedUpEff == null )
		{
			m_gSpeedUpEff = SEHEffectManage.Instance.CreateOneEffect( "EScene_CM_01_002" );
			m_gSpeedUpEff.transform.parent = m_character.pModelObj.transform;
			m_gSpeedUpEff.transform.localPosition = new Vector3( 0, 0, 0 );
			m_gSpeedUpEff.transform.localEulerAngles = Vector3.zero;
		}

		m_gSpeedUpEff.SetActive( _active );
	}
	
	/// <summary>
	/// Only a parent named exactly Jeep gets an effect. For any other name the field stays null,
	/// creation is retried on each call, and the call does nothing.
	/// </summary>
	public void ActiveLRMoveEff( bool _active )
	{
		if( m_gLRMoveEff == null )
		{
			switch( m_parent.name )
			{
				case "Jeep":
				m_gLRMoveEff = SEHEffectManage.Instance.CreateOneEffect( "14101_10039" );
				m_gLRMoveEff.transform.parent = m_character.pModelObj.transform;
				// Placed 0.02 up and 1.5 units along the model's negative local z.
				m_gLRMoveEff.transform.localPosition = new Vector3( 0, 0.02f, -1.5f );
				break;
			}
		}
		
		if( m_gLRMoveEff != null )
		{
			// Rotation is zeroed on every call, not only on creation.
			m_gLRMoveEff.transform.localEulerAngles = Vector3.zero;
			m_gLRMoveEff.SetActive( _active );
		}
	}

	public void ActiveTrampolineEff( bool _active )
	{
		if( m_gTrampolineEff == null )
		{
			m_gTrampolineEff = SEHEffectManage.Instance.CreateEffect( "10011", SEHEffectType.Game );
			m_gTrampolineEff.transform.parent = m_parent.transform;
			m_gTrampolineEff.transform.localPosition = new Vector3( 0, 0, 0 );
			m_gTrampolineEff.transform.localEulerAngles = Vector3.zero;
		}
		
		m_gTrampolineEff.SetActive( _active );
	}
	
	public void CreateTrampolineGroundEff()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "EScene_CM_01_004", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localPosition = new Vector3( 0, 0, 0 );
		gEff.transform.localEulerAngles = Vector3.zero;
	}

	public void CreateCarCrash()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10009", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localPosition = new Vector3( 0, 0, 0 );
		gEff.transform.localEulerAngles = Vector3.zero;
	}

	/// <summary>
	/// The zero default means no position was given. Because the test checks for exact zero,
	/// passing Vector3.zero also yields the fallback (0, 2, 1), while (0, 0, 0.001) is used as
	/// given.
	/// </summary>
	public void CreateCollider(UnityEngine.Vector3 _pos = default(UnityEngine.Vector3))
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10004", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localEulerAngles = Vector3.zero;

		if (Vector3.Distance(_pos, Vector3.zero) == 0)
		{
			gEff.transform.localPosition = new Vector3( 0, 2, 1 );
		}
		else
		{
			gEff.transform.localPosition = _pos;
		}
	}

	public void CreatePhyCollider()
	{
		GameObject gEff = SEHEffectManage.Instance.CreateEffect( "10022", SEHEffectType.Game );
		gEff.transform.parent = m_parent.transform;
		gEff.transform.localEulerAngles = Vector3.zero;
		// Fixed offset of 2 units along m_parent's local z, with no way for the caller to change
		// it.
		gEff.transform.localPosition = new Vector3( 0, 0, 2 );
	}
	
	/// <summary>
	/// Does nothing, so cached effects stay attached to their parents after this call.
	/// </summary>
	public void Release()
	{
	}
}
