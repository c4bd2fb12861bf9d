/*
 * Drives one sub weapon slot in the HUD. Setup installs a weapon and its icon, Update fills the
 * charge gauge over ChargeSeconds, and a full gauge shows a ready effect. The selector checks
 * IsUsable when the slot is pressed. Use, called when the weapon is deployed, empties the charge
 * and holds it at zero for DelaySeconds before charging resumes.
 */
using UnityEngine;


public class SubWeaponController : MonoBehaviour
{

	public GameObject GaugeFull;
	public GameObject GaugeCharge;
	public Transform IconLocator;
    public GameObject ReadyEffect;
	private GameObject CutinEffect;
    public bool isLocked = false;
    private GameObject mReadyEffect;
    private Animation mReadyAnimation;

    public bool IsEnabled = true;

	private SubWeapon mSubWeapon;
	private Transform mIcon;
	private float mDelaySeconds;
	private float mChargeSeconds;
	private float mChargeRate;
	/// <summary>
	/// Awake sets this to -1, so the first Update after Setup always redraws the gauge. After that,
	/// the gauge is touched only when the rate changes.
	/// </summary>
	private float mPreviousChargeRate;


	public void Setup(SubWeapon iSubWeapon)
	{
		// Only a previously installed weapon has an icon to remove. Passing null clears the slot
		// and leaves Update idle.
		if (mSubWeapon != null) {
			Destroy(mIcon.gameObject);
			mIcon = null;
		}
		mSubWeapon = iSubWeapon;
		mDelaySeconds = 0.0f;
		mChargeSeconds = 0.0f;
		mChargeRate = 0.0f;
		GaugeFull.active = false;
		GaugeCharge.active = false;
		if (mSubWeapon != null) {
			// A new weapon starts three quarters charged: ChargeSeconds 20 begins at 15 seconds,
			// giving a 0.75 rate.
			mChargeSeconds = 0.75f * mSubWeapon.ChargeSeconds;
			mIcon = (Transform)GameObject.Instantiate(mSubWeapon.GetIconResourceTypeB<Transform>());
			mIcon.parent = IconLocator;
			mIcon.localPosition = Vector3.zero;
			mIcon.localRotation = Quaternion.identity;
			mIcon.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// The icon's button carries this controller as its parameter and copies the invoke
			// timing of this object's button, so pressing the icon yields this controller just
			// like the slot's own buttons.
			mIcon.gameObject.AddComponent<EZGUI_Button>().SetParameter(this);
			mIcon.GetComponent<UIButton>().whenToInvoke = GetComponent<UIButton>().whenToInvoke;
		}
	}
	public void Use()
	{
		mDelaySeconds = mSubWeapon.DelaySeconds;
		mChargeSeconds = 0.0f;
		mChargeRate = 0.0f;

        SoundPool.Play("38_Cutin");
	}


	public SubWeapon GetSubWeapon()
	{
		return mSubWeapon;
	}
	public float GetChargeRate()
	{
		return (mSubWeapon != null)? mChargeRate : 0.0f;
	}
	public bool IsUsable()
	{
		// An exact comparison with 1.0 works because Update clamps the charge time to
		// ChargeSeconds, which makes the rate exactly 1 when full.
		return (GetChargeRate() == 1.0f) && (!isLocked);
	}

	void Awake()
	{
		mSubWeapon = null;
		mIcon = null;
		mDelaySeconds = 0.0f;
		mChargeSeconds = 0.0f;
		mChargeRate = 0.0f;
		mPreviousChargeRate = -1.0f;
	}

	void Start()
	{
		// Hands this controller to every child button so the press handler can retrieve it.
		EZGUI_Button[] buttons = GetComponentsInChildren<EZGUI_Button>();
		foreach (EZGUI_Button button in buttons) {
			button.SetParameter(this);
		}
	}

	void Update()
	{
		if (mSubWeapon == null) {
			return;
		}
		// Charge stays frozen while a post-use delay remains. The delay is clamped to exactly zero
		// at the end of Update, which is what lets this test pass.
		if (mDelaySeconds == 0.0f) {
			mChargeSeconds = Mathf.Min(mChargeSeconds + GameManager.GetTimeStep(), mSubWeapon.ChargeSeconds);
			mChargeRate = mChargeSeconds / mSubWeapon.ChargeSeconds;
		}
		if (mChargeRate != mPreviousChargeRate) {
			if (mChargeRate < 1.0f) {
				GaugeFull.active = false;
				GaugeCharge.active = true;
				GaugeCharge.transform.localScale = new Vector3(mChargeRate, 1.0f, 1.0f);
			} else {
				GaugeFull.active = true;
				GaugeCharge.active = false;

                SoundPool.Play("06_ChargeComp");
                // The ready effect and its enlarged icon copy are created once and replayed on
                // later full charges until ResetEffect destroys them.
                if (mReadyEffect == null && mReadyAnimation == null)
                {
                    mReadyEffect = (GameObject)Instantiate(ReadyEffect);
                    mReadyAnimation = mReadyEffect.GetComponent<Animation>();

                    Transform icon = (Transform)GameObject.Instantiate(mSubWeapon.GetIconResourceTypeB<Transform>());
                    icon.parent = mReadyEffect.transform;
                    icon.localPosition = new Vector3(0.0f, 35.0f, -1.0f);
                    icon.localRotation = Quaternion.identity;
                    icon.localScale = new Vector3(2.0f, 2.0f, 2.0f);
                }

                mReadyAnimation.Play("SubWeaponReadyUI");
			}
			mPreviousChargeRate = mChargeRate;
		}

		mDelaySeconds = Mathf.Max(mDelaySeconds - GameManager.GetTimeStep(), 0.0f);
	}

    public void ResetEffect()
    {
        if (mReadyEffect != null)
        {
            Destroy(mReadyEffect);
            mReadyEffect = null;
            mReadyAnimation = null;
        }
    }
}
