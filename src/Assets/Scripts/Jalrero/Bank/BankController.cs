/*
 * Opens and closes the bank panel for the BankController singleton, which persists across scenes.
 * ShowBank instantiates the panel, starts a Bring In Forward transition and, through a temporary
 * transition delegate, fills the panel and adds a dark backdrop. HideBank removes the backdrop,
 * starts Dismiss Forward and destroys the panel from that transition's delegate. In MainRoom and
 * MainRoomHD, SearchRoomTimer and U's stack are left untouched. Elsewhere the timer is disabled
 * while the bank is open and the panel is passed to U.AddToStack. Both calls are refused while
 * Utility's modal flag is set.
 */
using UnityEngine;

public class BankController : Singleton<BankController> {
	
	private bool mVisible = false;
	public GameObject bankPanelPrefab;
	
	GameObject bankPanelInst;
	
	GameObject darkTexture;

	/// <summary>
	/// The backdrop is parented to the panel at local z 0.2, so it moves with the panel and is
	/// destroyed along with it.
	/// </summary>
	void createDarkTexture(GameObject pnl) {
		GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
		if (darkTexturePrefab) {
			darkTexture = (GameObject)Component.Instantiate(darkTexturePrefab);
			darkTexture.transform.parent = pnl.transform;
			darkTexture.transform.localPosition = new Vector3(0f, 0f, 0.2f);
		}
	}

	void destroyDarkTexture() {
		if (darkTexture) {
			Component.Destroy(darkTexture);
			darkTexture = null;
		}
	}

	/// <summary>
	/// Static, so it survives scene loads. The first instance marks itself persistent, and any
	/// later instance destroys itself in Start.
	/// </summary>
	private static bool mStarted = false;
	
	void Start() {
		if (!mStarted) {
			mStarted = true;
			GameObject.DontDestroyOnLoad(this.gameObject);
		} else {
			Component.Destroy(this.gameObject);
			return;
		}
	}
	

	public void ShowBank() {
		if (mVisible == false && !Utility.ExistModalDialog) {
			// Checked inside the guards: these two scenes return early, skipping the timer and
			// U.AddToStack.
			if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
				mVisible = true;
				bankPanelPrefab = PrefabsHolder.GetBankPanelPrefab();
				
				// Created far from the origin before its transition runs.
				bankPanelInst = GameObject.Instantiate(bankPanelPrefab,
					new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;

				// Registered before StartTransition so it is attached to this Bring In Forward
				// transition; it fills the products and adds the backdrop.
				bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(
					delegate(UIPanelBase p, EZTransition t) {
						bankPanelInst.GetComponent<BankPanel>().SetupBank();
						this.createDarkTexture(bankPanelInst);
					});

				bankPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
				return;
			}
			if (Singleton<SearchRoomTimer>.GetSingleton(false)) {
				Singleton<SearchRoomTimer>.GetSingleton(false).DisableTimer();
			}
			
			mVisible = true;
			
			bankPanelPrefab = PrefabsHolder.GetBankPanelPrefab();
			
			bankPanelInst = GameObject.Instantiate(bankPanelPrefab,
				new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;

			bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t) {
					this.createDarkTexture(bankPanelInst);
					bankPanelInst.GetComponent<BankPanel>().SetupBank();
				});


			bankPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
			
			// Only this path pushes the panel; HideBank calls U.RemoveFromStack only in
			// GameMode.Common.
			U.AddToStack(bankPanelInst.gameObject);
		}
	}
	
	public void HideBank() {
		// mVisible stays true until the dismiss delegate runs, so ShowBank cannot open a second
		// panel while this one is leaving.
		if (mVisible == true && !Utility.ExistModalDialog) {
			if (Singleton<SearchRoomTimer>.GetSingleton(false)) {
				Singleton<SearchRoomTimer>.GetSingleton(false).EnableTimer();
			}
			
			// The backdrop is removed at once, before the dismiss transition starts.
			this.destroyDarkTexture();

			bankPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(
				delegate(UIPanelBase p, EZTransition t) {
					mVisible = false;
					Destroy(bankPanelInst);
					bankPanelInst = null;
				});

			bankPanelInst.GetComponent<UIPanel>().StartTransition("Dismiss Forward");

			if (Utility.gm == GameMode.Common) {
				U.RemoveFromStack();
			}

		}
	}
	
	public bool IsVisible {
		get {
			return mVisible;
		}
	}
}
