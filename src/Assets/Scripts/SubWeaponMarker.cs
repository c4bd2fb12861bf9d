/*
 * Aiming marker for a sub weapon. While a touch is held, it follows the raycast hit on the ray
 * receiver layer. Once no touch is reported, or results are showing, it spawns the weapon at its
 * position, calls Use on the slot's controller, records the instance in GameManager and destroys
 * itself.
 */
using UnityEngine;


public class SubWeaponMarker : MonoBehaviour
{

	private Transform mTransform;
	private SubWeaponController mController;
	private SubWeapon mSubWeapon;


	/// <summary>
	/// Must run before the first Update that takes the release branch, because that branch uses the
	/// controller and its sub weapon. The linked child is the weapon's target scope resource.
	/// </summary>
	public void Setup(SubWeaponController iController)
	{
		mController = iController;
		mSubWeapon = mController.GetSubWeapon();
		if (mSubWeapon == null) {
			Destroy(gameObject);
		}
		EL_ObjectLinker linker = GetComponent<EL_ObjectLinker>();
		linker.Object = mSubWeapon.GetTargetScopeResource<Transform>();
		linker.Create();
	}

	protected virtual void Awake()
	{
		mTransform = transform;
		mController = null;
		mSubWeapon = null;
	}

	void Update()
	{
        EL_InputManager.Touch touch = default(EL_InputManager.Touch);
        if (EL_InputManager.GetTouch(ref touch) && !GameManager.IsResult())
        {
			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			LayerMask layerMask = Game.LayerMask(Game.Layer.RAY_RECEIVER);
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit, Mathf.Infinity, layerMask)) {
				Vector3 position = raycastHit.point;
				// Clamped so the marker never goes below zero height or behind z zero.
				position.y = Mathf.Max(position.y, 0.0f);
				position.z = Mathf.Max(position.z, 0.0f);
				mTransform.position = position;
			}
		} else {
			GameObject subWeapon = mSubWeapon.GetResource<GameObject>();
			GameObject instance = (GameObject)GameObject.Instantiate(subWeapon, mTransform.position, Game.GROUND_SLOPE_ROTATION);
			instance.transform.parent = EL_Singleton<GameManager>.GetInstance().transform;
			mController.Use();
			// The instance goes into the first empty GameManager slot. If every slot is filled, it
			// is not recorded.
			for (int i = 0; i < EL_Singleton<GameManager>.GetInstance().SubWeapons.Length; i ++) {
				if (EL_Singleton<GameManager>.GetInstance().SubWeapons[i] == null) {
					EL_Singleton<GameManager>.GetInstance().SubWeapons[i] = instance;
					break;
				}
			}
			Destroy(gameObject);
		}
	}
}
