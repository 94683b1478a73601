/*
 * Drives the first-play tutorial as a chain of stages on one object kept across scene loads.
 * SetStage records the stage, tells every TutorialStageChangedHandler about it, then carries out
 * that stage's step: a text window, the finger window, or an arrow over a room, a bear, the
 * magnifier or the tutorial quest's icon. A text window's OK button moves on to the next enum
 * value, so the TutorialStages order sets the sequence. Arrows are gathered in mArrows and removed
 * when the tutorial completes, which also clears the player's FirstTime and saves.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialController : Singleton<TutorialController>
{
	const string TUTORIAL_QUEST_ID = "G00-4";
	static bool mStarted = false;

	private TutorialStages mStage = TutorialStages.SHOW_TUTORIAL1_WINDOW;
	private List<GameObject> mArrows = new List<GameObject>();
	private GameObject mArrowPrefab;
	private GameObject mFingerWindowPrefab;
	private Vector3 objectArrowPosition = new Vector3(0f, 60f, -1f);

	public static bool TutorialEnabled()
	{
		// With no player loaded, the tutorial counts as off.
		return GS.Player != null && GS.Player.FirstTime != 0;
	}

	public static bool IsTutorialMode
	{
		get { return TutorialEnabled(); }
	}

	/// <summary>
	/// Only the first instance survives scene loads; later copies destroy themselves.
	/// </summary>
	void Awake()
	{
		if (!mStarted)
		{
			mStarted = true;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public TutorialStages GetStage()
	{
		return mStage;
	}

	public void SetStage(TutorialStages stage)
	{
		mStage = stage;

		// Handlers hear of the new stage before the stage's own window or arrow is created.
		TutorialStageChangedHandler[] handlers = GS.FindObjs<TutorialStageChangedHandler>();
		for (int i = 0; i < handlers.Length; ++i)
		{
			handlers[i].OnTutorialStageChanged(stage);
		}

		switch (stage)
		{
		case TutorialStages.SHOW_TUTORIAL1_WINDOW:
		case TutorialStages.SHOW_TUTORIAL2_WINDOW:
		case TutorialStages.SHOW_TUTORIAL4_WINDOW:
		case TutorialStages.SHOW_TUTORIAL5_WINDOW:
		case TutorialStages.SHOW_TUTORIAL6_WINDOW:
		case TutorialStages.SHOW_TUTORIAL7_WINDOW:
		case TutorialStages.SHOW_TUTORIAL8_WINDOW:
			ShowWindow(stage);
			break;
		case TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW:
			U.LoadPrefabIfNeeded(ref mFingerWindowPrefab, "Tutorial/FingerWindow");
			// The finger window is not kept in any list, so DestroyAllArrows does not remove it.
			Instantiate(mFingerWindowPrefab, new Vector3(0f, 0f, -40f), Quaternion.identity);
			break;
		case TutorialStages.WAIT_CLICK_ON_LIVING_ROOM:
			CreateArrowOnRoom("r1");
			break;
		case TutorialStages.CLICK_ON_BUTLERS_ROOM:
			CreateArrowOnRoom("r2");
			break;
		case TutorialStages.CLICK_ON_BEAR:
			// Every active search object whose name starts with "bear" gets an arrow; if there are
			// none, no arrow is made.
			foreach (SearchObject so in GS.FindObjs<SearchObject>())
			{
				if (so.IsActive && so.name.StartsWith("bear"))
				{
					CreateVertArrowAsChildrenOfObject(so.transform, objectArrowPosition);
				}
			}
			break;
		case TutorialStages.CLICK_ON_TOOL:
			MagnifierToolObject tool = GS.FindObj<MagnifierToolObject>();
			if (tool)
			{
				CreateVertArrowAsChildrenOfObject(tool.transform, objectArrowPosition);
			}
			break;
		case TutorialStages.CLICK_ON_QUEST_ICON:
			// The tutorial quest is added only when missing, so reaching this stage again does not
			// add it twice.
			if (!PlayerQuestAPI.hasQuest(TUTORIAL_QUEST_ID))
			{
				PlayerQuestAPI.addQuest(TUTORIAL_QUEST_ID);
			}
			CreateArrowOnQuestIcon();
			break;
		case TutorialStages.SHOW_QUEST_COMPLETED_ICONS:
			CreateArrowOnQuestIcon();
			break;
		case TutorialStages.TUTORIAL_COMPLETED:
			CompleteTutorial();
			break;
		}
	}

	private void ShowWindow(TutorialStages stage)
	{
		GameObject window = (GameObject)Instantiate(PrefabsHolder.GetTutorialWindowPrefab(), new Vector3(0f, 0f, -40f), Quaternion.identity);
		// The window's text key is the stage name in lower case, for example
		// "show_tutorial1_window".
		window.transform.FindChild("text").GetComponent<SpriteText>().Text = Localizator.getText(stage.ToString().ToLower());
		Utility.SetModalDialog();
		window.transform.FindChild("okButton").GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject btn)
		{
			// OK acts only while the stage is still the one this window was shown for.
			if (mStage == stage)
			{
				Utility.DisableModalDialog();
				Destroy(window);
				// The next stage is the next declared TutorialStages value.
				SetStage(stage + 1);
			}
		});
	}

	private void CreateArrowOnRoom(string roomId)
	{
		foreach (LockRoom lr in GS.FindObjs<LockRoom>())
		{
			// The room id is trimmed before it is compared with "r1" or "r2".
			if (lr.id.Trim() == roomId)
			{
				CreateVertArrowAsChildrenOfObject(lr.transform, objectArrowPosition);
			}
		}
	}

	private void CreateArrowOnQuestIcon()
	{
		foreach (QuestIconv2 icon in GS.FindObjs<QuestIconv2>())
		{
			if (icon.GetQuest() != null && icon.GetQuest().getId() == TUTORIAL_QUEST_ID)
			{
				CreateVertArrowAsChildrenOfObject(icon.transform, objectArrowPosition);
			}
		}
	}

	private void CompleteTutorial()
	{
		DestroyAllArrows();
		// With FirstTime 0, TutorialEnabled turns false from now on, and the save keeps it so.
		GS.Player.FirstTime = 0;
		LocalSaver.save();

		GUIController gui = GS.FindObj<GUIController>();
		if (gui)
		{
			gui.SetToggles();
		}
		// The rooms are refreshed only when a RoomsController exists in the scene.
		if (RoomsController.Instance)
		{
			RoomsController.Instance.UpdateRoomsStates();
			RoomsController.Instance.RegenerateRoomModes();
		}
	}

	public void CreateVertArrowAsChildrenOfObject(Transform parent, Vector3 localPosition)
	{
		// The arrow prefab is passed by ref so it is loaded into mArrowPrefab and reused by later
		// arrows.
		U.LoadPrefabIfNeeded(ref mArrowPrefab, "Tutorial/" + TutorialArrowType.VerticalTapHere);
		GameObject arrow = (GameObject)Instantiate(mArrowPrefab);
		arrow.transform.parent = parent;
		// The offset is local to the target, so the default (0, 60, -1) sets the arrow above it
		// and in front.
		arrow.transform.localPosition = localPosition;
		mArrows.Add(arrow);
	}

	public void DestroyAllArrows()
	{
		foreach (GameObject arrow in mArrows)
		{
			// Arrows already destroyed along with their parents compare as false and are skipped.
			if (arrow)
			{
				Destroy(arrow);
			}
		}
		mArrows.Clear();
	}

	public Vector3 GetVertArrowPositionOnEnterWindow()
	{
		return new Vector3(0f, -60f, -1f);
	}

	/// <summary>
	/// The quest window and the quest-completed window use the same offset, 90 below.
	/// </summary>
	public Vector3 GetVertArrowPositionOnQuestWindow()
	{
		return new Vector3(0f, -90f, -1f);
	}

	public Vector3 GetVertArrowPositionOnQuestCompletedWindow()
	{
		return new Vector3(0f, -90f, -1f);
	}
}
