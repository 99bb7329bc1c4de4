/*
 * Drives a full-screen curtain through three animation clips and runs callers' callbacks at points
 * bound as animation events in InitAnimEvent. Each callback is stored in a field when its clip
 * starts and invoked when the matching event fires, so a new call replaces any callback still
 * waiting.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurtainDialog : BaseDialog<CurtainDialog>
{
	public delegate void OnAnimEventHandle();

	private const string ANIM_NAME_SHOW = "CurtainShow";
	private const string ANIM_NAME_HIDE = "CurtainHide";
	private const string ANIM_NAME_COMPLETE = "CurtainCompleteInterlude";
	
	private OnAnimEventHandle _onCurtainBlackHandle;
	private OnAnimEventHandle _onCurtainEndHandle;
	private OnAnimEventHandle _onCurtainAnimHideEndHandle;

    private Animation _anim;

	public override void Init()
	{
		base.Init();
		_anim = PanelTran.GetComponent<Animation> ();
		InitAnimEvent ();
	}

	/// <summary>
	/// Showing the curtain makes it block input while fully transparent; ShowBlackCurtain sets
	/// alpha to 1 after Show to get an opaque curtain without animation.
	/// </summary>
	public override void CanvasShowLogic()
	{
		_canvasGroup.blocksRaycasts = true;
		_canvasGroup.alpha = 0f;
	}

	public void ShowBlackCurtain()
	{
		Show ();
		_canvasGroup.alpha = 1f;
	}

	public void PlayShowCurtain()
	{
		Show ();
		_anim.Play (ANIM_NAME_SHOW);
	}

	/// <summary>
	/// The callback is stored before the clip plays; OnAnimHideEnd hides the panel first and then
	/// invokes it.
	/// </summary>
	public void PlayHideCurtain(OnAnimEventHandle onAnimEndHandle)
	{
		_onCurtainAnimHideEndHandle = onAnimEndHandle;
		_anim.Play (ANIM_NAME_HIDE);
	}

	/// <summary>
	/// The black handler runs at the 0.5 event. The optional end handler, skipped when null, runs
	/// at the 1 event just before Hide.
	/// </summary>
	public void PlayCompleteInterlude(OnAnimEventHandle onShowBlackHandle, OnAnimEventHandle onEndShowCurtainHandle = null)
	{
		_onCurtainBlackHandle = onShowBlackHandle;
		_onCurtainEndHandle = onEndShowCurtainHandle;
		Show ();
		_anim.Play (ANIM_NAME_COMPLETE);
	}

	private void OnCompleteInterludeMid()
	{
		if (_onCurtainBlackHandle != null) {
			_onCurtainBlackHandle ();
		}
	}

	private void OnCompleteInterludeLast()
	{
		if (_onCurtainEndHandle != null) {
			_onCurtainEndHandle ();
		}
		Hide ();
	}

	private void OnAnimHideEnd()
	{
		Hide ();
		if (_onCurtainAnimHideEndHandle != null) {
			_onCurtainAnimHideEndHandle ();
		}
	}

	public override void SetHierarchy(bool isLast, int index = 0)
	{
		base.SetHierarchy (isLast, index);
	}

	/// <summary>
	/// Three events are bound once from Init: two on the interlude clip and one on the hide clip.
	/// </summary>
	private void InitAnimEvent()
	{
		AnimationClip completeInterludeClip = _anim.GetClip (ANIM_NAME_COMPLETE);
		AnimationEventLoader animationEventLoader = AnimationEventLoader.BuildBind (_anim);
		animationEventLoader.AddAnimationEvent (completeInterludeClip, 0.5f, OnCompleteInterludeMid);
		animationEventLoader.AddAnimationEvent (completeInterludeClip, 1f, OnCompleteInterludeLast);
		animationEventLoader.AddAnimationEvent (_anim.GetClip (ANIM_NAME_HIDE), 1f, OnAnimHideEnd);
    }
}
