/*
 * Hands out Unity prefabs to the rest of the game, with each asset kept in its own static field,
 * so there is no instance state and every caller shares the same references. Each getter either
 * loads through Resources.Load behind a null check, or passes its field by ref with a resources
 * path to U.LoadPrefabIfNeeded, and then returns that field. Most getters pick the resource name
 * from FCBinding.GetDeviceType(): types 1 and 5 get the plain name, and any other value gets the
 * name with an HD suffix. GetBankPanelPrefab, getEnterPortalRoomPanel and getSaleWindowPrefab
 * split the types differently. Darkness, portal, text, offer, wait and fire prefabs ignore the
 * device entirely.
 */
using System;
using UnityEngine;

public class PrefabsHolder
{
	/// <summary>
	/// Each static field below backs the getter of the same subject. Every branch of that getter
	/// writes the same field, so the plain and HD variants of one asset compete for a single slot
	/// rather than being held side by side.
	/// </summary>
	private static GameObject mWaitTexturePrefab;
	private static GameObject mBankPanelPrefab;
	private static GameObject mEntryRoomWindowPrefab;
	private static GameObject mFriendsPanelPrefab;
	private static GameObject mLevelUpWindowPrefab;
	private static GameObject mNotifyGiftDialogPrefab;
	private static GameObject mResultRoomWindowPrefab;
	private static GameObject mSettingsWindowPrefab;
	private static GameObject mSocialPanelPrefab;
	private static GameObject mStockInfoViewDialogPrefab;
	private static GameObject mStockMapViewPrefab;
	private static GameObject mStockInfoViewDialogItemsPrefab;
	private static GameObject mStockMapViewItemsPrefab;
	private static GameObject mSyncWindowPrefab;
	private static GameObject mMonsterWindowPrefab;
	private static GameObject mUniversalDialogPrefab;
	private static GameObject mStoreSearchToolPanelPrefab;
	private static GameObject mTutorialWindowPrefab;
	private static GameObject mEmmaPrefab;
	private static GameObject mHacklberryPrefab;
	private static GameObject mLHildegardPrefab;
	private static GameObject mLibrarianPrefab;
	private static GameObject mRichardPrefab;
	private static GameObject mJamesPrefab;
	private static GameObject mSheilaPrefab;
	/// <summary>
	/// The Taken fields give each quest owner a second slot, apart from its normal portrait. Asking
	/// for both the normal and the taken prefab of one owner therefore never overwrites either
	/// reference.
	/// </summary>
	private static GameObject mEmmaPrefabTaken;
	private static GameObject mHacklberryPrefabTaken;
	private static GameObject mLHildegardPrefabTaken;
	private static GameObject mLibrarianPrefabTaken;
	private static GameObject mRichardPrefabTaken;
	private static GameObject mJamesPrefabTaken;
	private static GameObject mSheilaPrefabTaken;
	private static GameObject mSearchSpriteTextPrefab;
	private static GameObject mMovingFirePrefab;
	/// <summary>
	/// Slots used by GetOfferPrefab. An offer name it does not recognise also ends up in
	/// offer_1Prefab.
	/// </summary>
	private static GameObject offer_1Prefab;
	private static GameObject offer_2Prefab;
	private static GameObject offer_3Prefab;
	private static GameObject textInfoWindowPrefab;
	private static GameObject text1Prefab;
	private static GameObject darkTexturePrefab;
	private static GameObject portalPanelPrefab;
	private static GameObject enterPortalRoomPanel;
	private static GameObject actionDialogPrefab;
	private static GameObject msgBoxPrefab;
	private static GameObject mOpenPortalCongrDialogPrefab;
	private static GameObject saleWindowPrefab;
	
	/// <summary>
	/// Device types 1 and 5 take Dialogs/OpenPortalCongratulationWindow, and any other type takes
	/// the HD asset; all three branches fill mOpenPortalCongrDialogPrefab.
	/// </summary>
	public static GameObject getOpenPortalCongratulationsPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mOpenPortalCongrDialogPrefab, "Dialogs/OpenPortalCongratulationWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mOpenPortalCongrDialogPrefab, "Dialogs/OpenPortalCongratulationWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mOpenPortalCongrDialogPrefab, "Dialogs/OpenPortalCongratulationWindowHD");
		}
		return mOpenPortalCongrDialogPrefab;
	}

	/// <summary>
	/// This uses the same 1-and-5 plain split as the dialogs, but MsgBox and MsgBoxHD sit at the
	/// root of Resources rather than under Dialogs.
	/// </summary>
	public static GameObject getMsgBoxPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref msgBoxPrefab, "MsgBox");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref msgBoxPrefab, "MsgBox");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref msgBoxPrefab, "MsgBoxHD");
		}

		return msgBoxPrefab;
	}
	
	/// <summary>
	/// The action dialog follows the Dialogs folder layout: ActionDialog for device types 1 and 5,
	/// and ActionDialogHD for everything else.
	/// </summary>
	public static GameObject getActionDialogPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref actionDialogPrefab, "Dialogs/ActionDialog");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref actionDialogPrefab, "Dialogs/ActionDialog");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref actionDialogPrefab, "Dialogs/ActionDialogHD");
		}
		return actionDialogPrefab;
	}
	
	/// <summary>
	/// Unlike most getters here, only device type 2 receives the HD panel; every other value, 1 and
	/// 5 included, gets EnterPortalRoomPanel. The asset is loaded directly with Resources.Load
	/// instead of through U.
	/// </summary>
	public static GameObject getEnterPortalRoomPanel()
	{
		if(FCBinding.GetDeviceType() == 2)
		{
			// Unity's bool conversion is false for a null or destroyed reference, so the load runs
			// only while the field is empty. Once the field holds a prefab, that prefab is
			// returned even if a later call reads a different device type. The first successful
			// load therefore fixes the variant for as long as the object lives.
			if( ! enterPortalRoomPanel )
			{
				// Resources.Load returns null when nothing of type GameObject exists at the path.
				// The field then stays null and the next call tries the load again.
				enterPortalRoomPanel = (GameObject)Resources.Load("EnterPortalRoomPanelHD", typeof(GameObject));
			}
		}
		else
		{
			// This branch covers device types 1 and 5 and any unknown value alike.
			if( ! enterPortalRoomPanel )
			{
				enterPortalRoomPanel = (GameObject)Resources.Load("EnterPortalRoomPanel", typeof(GameObject));
			}
		}

		return enterPortalRoomPanel;
	}
	
	/// <summary>
	/// There is no device check, so one DarkTexture prefab serves every device. It is loaded on the
	/// first call and kept while the field is non-null.
	/// </summary>
	public static GameObject getDarkTexturePrefab()
	{
		// The same null-or-destroyed test as in getEnterPortalRoomPanel means a destroyed prefab
		// is reloaded on the next call.
		if ( ! darkTexturePrefab )
		{
			darkTexturePrefab = (GameObject)Resources.Load("DarkTexture", typeof(GameObject));
		}
		return darkTexturePrefab;
	}
	
	/// <summary>
	/// Like getDarkTexturePrefab, this is device-independent and loads PortalPanel straight through
	/// Resources.Load.
	/// </summary>
	public static GameObject getPortalPanelPrefab()
	{
		if ( ! portalPanelPrefab )
		{
			portalPanelPrefab = (GameObject) Resources.Load("PortalPanel", typeof(GameObject));
		}
		return portalPanelPrefab;
	}
	
	/// <summary>
	/// This always uses SpriteTexts/Text1, whatever the device type.
	/// </summary>
	public static GameObject getText1Prefab()
	{
		U.LoadPrefabIfNeeded(ref text1Prefab, "SpriteTexts/Text1");
		return text1Prefab;
	}

	/// <summary>
	/// One TextInfoWindow prefab under Dialogs serves every device; there is no HD variant.
	/// </summary>
	public static GameObject GetTextInfoWindowPrefab()
	{
		U.LoadPrefabIfNeeded(ref textInfoWindowPrefab, "Dialogs/TextInfoWindow");
		return textInfoWindowPrefab;
	}

	/// <summary>
	/// Maps an offer name to its prefab. The name is trimmed and lower-cased first, so " Offer_2 "
	/// becomes "offer_2" and selects Offers/offer_2. Any name other than the three known ones falls
	/// back to offer_1. A null name throws a NullReferenceException at Trim.
	/// </summary>
	public static GameObject GetOfferPrefab(string offer)
	{
		switch(offer.Trim().ToLower())
		{
			case "offer_1":
				U.LoadPrefabIfNeeded(ref offer_1Prefab, "Offers/offer_1");
				return offer_1Prefab;
			
			case "offer_2":
				U.LoadPrefabIfNeeded(ref offer_2Prefab, "Offers/offer_2");
				return offer_2Prefab;
			
			case "offer_3":
				U.LoadPrefabIfNeeded(ref offer_3Prefab, "Offers/offer_3");
				return offer_3Prefab;
			
			// The default case shares offer_1Prefab with the offer_1 case, so an unknown name and
			// "offer_1" return the same reference.
			default:
				U.LoadPrefabIfNeeded(ref offer_1Prefab, "Offers/offer_1");
				return offer_1Prefab;
		}
	}

	/// <summary>
	/// This is device-independent: the WaitTexture path is the same on every device.
	/// </summary>
	public static GameObject GetWaitTexturePrefab()
	{
		U.LoadPrefabIfNeeded(ref mWaitTexturePrefab, "WaitTexture");
		return mWaitTexturePrefab;
	}
	
	/// <summary>
	/// Only device type 2 gets BankPanelHD. The type-5 branch and the final else both load the
	/// plain BankPanel, which reverses the split used by most getters in this class.
	/// </summary>
	public static GameObject GetBankPanelPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 2)
		{
			U.LoadPrefabIfNeeded(ref mBankPanelPrefab, "BankPanelHD");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mBankPanelPrefab, "BankPanel");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mBankPanelPrefab, "BankPanel");
		}

		return mBankPanelPrefab;
	}

	/// <summary>
	/// The entry room window lives at the root of Resources: EntryRoomWindow for types 1 and 5, and
	/// EntryRoomWindowHD for any other type.
	/// </summary>
	public static GameObject GetEntryRoomWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mEntryRoomWindowPrefab, "EntryRoomWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mEntryRoomWindowPrefab, "EntryRoomWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mEntryRoomWindowPrefab, "EntryRoomWindowHD");
		}

		return mEntryRoomWindowPrefab;
	}

	/// <summary>
	/// The friends panel uses the same 1-and-5 plain split with root-level names; every branch
	/// writes mFriendsPanelPrefab.
	/// </summary>
	public static GameObject GetFriendsPanelPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mFriendsPanelPrefab, "FriendsPanel");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mFriendsPanelPrefab, "FriendsPanel");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mFriendsPanelPrefab, "FriendsPanelHD");
		}

		return mFriendsPanelPrefab;
	}

	/// <summary>
	/// The level-up window follows the same split: LevelUpWindow for types 1 and 5, and
	/// LevelUpWindowHD for the rest.
	/// </summary>
	public static GameObject GetLevelUpWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mLevelUpWindowPrefab, "LevelUpWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mLevelUpWindowPrefab, "LevelUpWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mLevelUpWindowPrefab, "LevelUpWindowHD");
		}

		return mLevelUpWindowPrefab;
	}

	/// <summary>
	/// The gift notification dialog is named at the Resources root, not under Dialogs, despite
	/// being a dialog.
	/// </summary>
	public static GameObject GetNotifyGiftDialogPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mNotifyGiftDialogPrefab, "NotifyGiftDialog");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mNotifyGiftDialogPrefab, "NotifyGiftDialog");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mNotifyGiftDialogPrefab, "NotifyGiftDialogHD");
		}
		
		return mNotifyGiftDialogPrefab;
	}

	/// <summary>
	/// The result room window follows the same split as GetEntryRoomWindowPrefab, with its own
	/// field.
	/// </summary>
	public static GameObject GetResultRoomWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mResultRoomWindowPrefab, "ResultRoomWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mResultRoomWindowPrefab, "ResultRoomWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mResultRoomWindowPrefab, "ResultRoomWindowHD");
		}
		
		return mResultRoomWindowPrefab;

	}

	/// <summary>
	/// The settings window uses the plain name for types 1 and 5 and the HD-suffixed name for the
	/// rest.
	/// </summary>
	public static GameObject GetSettingsWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSettingsWindowPrefab, "SettingsWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSettingsWindowPrefab, "SettingsWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSettingsWindowPrefab, "SettingsWindowHD");
		}
		
		return mSettingsWindowPrefab;
	}

	/// <summary>
	/// The social panel follows the same root-level plain/HD split.
	/// </summary>
	public static GameObject GetSocialPanelPrefab()
	{		
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSocialPanelPrefab, "SocialPanel");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSocialPanelPrefab, "SocialPanel");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSocialPanelPrefab, "SocialPanelHD");
		}
		
		return mSocialPanelPrefab;
	}

	/// <summary>
	/// Chooses between two prefab families by stock type. DoubleMoney gets StockInfoViewDialog, and
	/// every other StockType value gets the ITEMS dialog. Each family has its own field, so both
	/// can be held together. Within a family, device types 1 and 5 take the plain asset and any
	/// other type takes the HD one.
	/// </summary>
	public static GameObject GetStockInfoViewDialogPrefab(BankStockController.StockType type)
	{
		if (type == BankStockController.StockType.DoubleMoney)
		{
		     // Reverted for handling different prefabs for different resolutions
			if(FCBinding.GetDeviceType() == 1)
			{
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogPrefab, "StockInfoViewDialog");
			}
			else if(FCBinding.GetDeviceType() == 5)
			{
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogPrefab, "StockInfoViewDialog");
			}
			else
			{
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogPrefab, "StockInfoViewDialogHD");
			}
		
			return mStockInfoViewDialogPrefab;
		}
		else
		{
			if(FCBinding.GetDeviceType() == 1)
			{
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogItemsPrefab, "StockInfoViewDialogITEMS");
			}
			else if(FCBinding.GetDeviceType() == 5)
			{
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogItemsPrefab, "StockInfoViewDialogITEMS");
			}
			else
			{
				// In this resource name HD comes after ITEMS (StockInfoViewDialogITEMSHD).
				// GetStockMapViewPrefab uses the opposite order, so each name must be kept exactly
				// as written.
				U.LoadPrefabIfNeeded(ref mStockInfoViewDialogItemsPrefab, "StockInfoViewDialogITEMSHD");
			}
		
			return mStockInfoViewDialogItemsPrefab;
		}
	}

	/// <summary>
	/// This mirrors GetStockInfoViewDialogPrefab: DoubleMoney loads StockMapView, and any other
	/// stock type loads the ITEMS map view into mStockMapViewItemsPrefab.
	/// </summary>
	public static GameObject GetStockMapViewPrefab(BankStockController.StockType type)
	{
		if (type == BankStockController.StockType.DoubleMoney)
		{
			// Reverted for handling different prefabs for different resolutions
			if(FCBinding.GetDeviceType() == 1)
			{
				U.LoadPrefabIfNeeded(ref mStockMapViewPrefab, "StockMapView");
			}
			else if(FCBinding.GetDeviceType() == 5)
			{
				U.LoadPrefabIfNeeded(ref mStockMapViewPrefab, "StockMapView");
			}
			else
			{
				U.LoadPrefabIfNeeded(ref mStockMapViewPrefab, "StockMapViewHD");
			}
		
			return mStockMapViewPrefab;
		}
		else
		{
			if(FCBinding.GetDeviceType() == 1)
			{
				U.LoadPrefabIfNeeded(ref mStockMapViewItemsPrefab, "StockMapViewITEMS");
			}
			else if(FCBinding.GetDeviceType() == 5)
			{
				U.LoadPrefabIfNeeded(ref mStockMapViewItemsPrefab, "StockMapViewITEMS");
			}
			else
			{
				// Here HD comes before ITEMS in the resource name (StockMapViewHDITEMS).
				U.LoadPrefabIfNeeded(ref mStockMapViewItemsPrefab, "StockMapViewHDITEMS");
			}
		
			return mStockMapViewItemsPrefab;
		}
	}

	/// <summary>
	/// The sync window uses the plain name for types 1 and 5 and SyncWindowHD otherwise.
	/// </summary>
	public static GameObject GetSyncWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSyncWindowPrefab, "SyncWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSyncWindowPrefab, "SyncWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSyncWindowPrefab, "SyncWindowHD");
		}
		
		return mSyncWindowPrefab;
	}

	/// <summary>
	/// The monster window sits under Dialogs with the same 1-and-5 plain split.
	/// </summary>
	public static GameObject GetMonsterWindowPrefab()
	{
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mMonsterWindowPrefab, "Dialogs/MonsterWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mMonsterWindowPrefab, "Dialogs/MonsterWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mMonsterWindowPrefab, "Dialogs/MonsterWindowHD");
		}
		
		return mMonsterWindowPrefab;
	}

	/// <summary>
	/// The universal dialog lives under Dialogs: UniversalDialog for types 1 and 5, and
	/// UniversalDialogHD for the rest.
	/// </summary>
	public static GameObject GetUniversalDialogPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mUniversalDialogPrefab, "Dialogs/UniversalDialog");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mUniversalDialogPrefab, "Dialogs/UniversalDialog");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mUniversalDialogPrefab, "Dialogs/UniversalDialogHD");
		}

		return mUniversalDialogPrefab;
	}

	/// <summary>
	/// The store search tool panel follows the same root-level plain/HD split.
	/// </summary>
	public static GameObject GetStoreSearchToolPanelPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mStoreSearchToolPanelPrefab, "StoreSearchToolPanel");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mStoreSearchToolPanelPrefab, "StoreSearchToolPanel");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mStoreSearchToolPanelPrefab, "StoreSearchToolPanelHD");
		}
		
		return mStoreSearchToolPanelPrefab;
	}

	/// <summary>
	/// The tutorial window lives under the Tutorial folder; only its file name gains the HD suffix
	/// on other device types.
	/// </summary>
	public static GameObject GetTutorialWindowPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mTutorialWindowPrefab, "Tutorial/TutorialWindow");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mTutorialWindowPrefab, "Tutorial/TutorialWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mTutorialWindowPrefab, "Tutorial/TutorialWindowHD");
		}

		return mTutorialWindowPrefab;
	}

	/// <summary>
	/// Quest-owner prefabs are read from QuestOwners, plain for device types 1 and 5 and
	/// HD-suffixed otherwise. The sibling owner getters below repeat this shape, each with its own
	/// field and asset name.
	/// </summary>
	public static GameObject GetEmmaPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefab, "QuestOwners/Emma");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefab, "QuestOwners/Emma");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefab, "QuestOwners/EmmaHD");
		}
		
		return mEmmaPrefab;
	}

	/// <summary>
	/// The name is spelled Hacklberry in the method, the field and both resource paths, and the
	/// asset names must match as written.
	/// </summary>
	public static GameObject GetHacklberryPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefab, "QuestOwners/Hacklberry");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefab, "QuestOwners/Hacklberry");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefab, "QuestOwners/HacklberryHD");
		}

		return mHacklberryPrefab;
	}

	/// <summary>
	/// Loads QuestOwners/LHildegard or LHildegardHD into mLHildegardPrefab.
	/// </summary>
	public static GameObject GetLHildegardPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefab, "QuestOwners/LHildegard");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefab, "QuestOwners/LHildegard");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefab, "QuestOwners/LHildegardHD");
		}
		
		return mLHildegardPrefab;
	}

	/// <summary>
	/// Loads QuestOwners/Librarian or LibrarianHD into mLibrarianPrefab.
	/// </summary>
	public static GameObject GetLibrarianPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefab, "QuestOwners/Librarian");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefab, "QuestOwners/Librarian");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefab, "QuestOwners/LibrarianHD");
		}

		return mLibrarianPrefab;
	}

	/// <summary>
	/// Loads QuestOwners/Richard or RichardHD into mRichardPrefab.
	/// </summary>
	public static GameObject GetRichardPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefab, "QuestOwners/Richard");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefab, "QuestOwners/Richard");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefab, "QuestOwners/RichardHD");
		}

		return mRichardPrefab;
	}

	/// <summary>
	/// Loads QuestOwners/James or JamesHD into mJamesPrefab.
	/// </summary>
	public static GameObject GetJamesPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefab, "QuestOwners/James");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefab, "QuestOwners/James");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefab, "QuestOwners/JamesHD");
		}

		return mJamesPrefab;
	}

	/// <summary>
	/// This is named with a lower-case get, unlike its siblings, but follows the same owner pattern
	/// for QuestOwners/Sheila.
	/// </summary>
	public static GameObject getSheilaPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefab, "QuestOwners/Sheila");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefab, "QuestOwners/Sheila");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefab, "QuestOwners/SheilaHD");
		}

		return mSheilaPrefab;
	}

	/// <summary>
	/// The Taken getters read the same owner names from QuestOwners/Taken and fill their own Taken
	/// fields, so they never replace the normal portrait reference.
	/// </summary>
	public static GameObject GetEmmaPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefabTaken, "QuestOwners/Taken/Emma");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefabTaken, "QuestOwners/Taken/Emma");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mEmmaPrefabTaken, "QuestOwners/Taken/EmmaHD");
		}

		return mEmmaPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of Hacklberry, with the same 1-and-5 plain split.
	/// </summary>
	public static GameObject GetHacklberryPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefabTaken, "QuestOwners/Taken/Hacklberry");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefabTaken, "QuestOwners/Taken/Hacklberry");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mHacklberryPrefabTaken, "QuestOwners/Taken/HacklberryHD");
		}

		return mHacklberryPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of LHildegard, stored in mLHildegardPrefabTaken.
	/// </summary>
	public static GameObject GetLHildegardPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefabTaken, "QuestOwners/Taken/LHildegard");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefabTaken, "QuestOwners/Taken/LHildegard");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mLHildegardPrefabTaken, "QuestOwners/Taken/LHildegardHD");
		}

		return mLHildegardPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of Librarian, stored in mLibrarianPrefabTaken.
	/// </summary>
	public static GameObject GetLibrarianPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefabTaken, "QuestOwners/Taken/Librarian");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefabTaken, "QuestOwners/Taken/Librarian");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mLibrarianPrefabTaken, "QuestOwners/Taken/LibrarianHD");
		}

		return mLibrarianPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of Richard, stored in mRichardPrefabTaken.
	/// </summary>
	public static GameObject GetRichardPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefabTaken, "QuestOwners/Taken/Richard");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefabTaken, "QuestOwners/Taken/Richard");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mRichardPrefabTaken, "QuestOwners/Taken/RichardHD");
		}

		return mRichardPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of James, stored in mJamesPrefabTaken.
	/// </summary>
	public static GameObject GetJamesPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefabTaken, "QuestOwners/Taken/James");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefabTaken, "QuestOwners/Taken/James");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mJamesPrefabTaken, "QuestOwners/Taken/JamesHD");
		}
		
		return mJamesPrefabTaken;
	}

	/// <summary>
	/// This is the taken variant of Sheila, named with a lower-case get like getSheilaPrefab.
	/// </summary>
	public static GameObject getSheilaPrefabTaken()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefabTaken, "QuestOwners/Taken/Sheila");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefabTaken, "QuestOwners/Taken/Sheila");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSheilaPrefabTaken, "QuestOwners/Taken/SheilaHD");
		}

		return mSheilaPrefabTaken;
	}

	/// <summary>
	/// The search sprite text is named at the Resources root, with an HD suffix for devices other
	/// than 1 and 5.
	/// </summary>
	public static GameObject GetSearchSpriteTextPrefab()
	{
		// Reverted for handling different prefabs for different resolutions
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref mSearchSpriteTextPrefab, "SearchSpriteText");
		}
		else if(FCBinding.GetDeviceType() == 5)
		{
			U.LoadPrefabIfNeeded(ref mSearchSpriteTextPrefab, "SearchSpriteText");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref mSearchSpriteTextPrefab, "SearchSpriteTextHD");
		}

		return mSearchSpriteTextPrefab;
	}

	/// <summary>
	/// This is a device-independent effect prefab loaded from Effects/MovingFire.
	/// </summary>
	public static GameObject GetMovingFirePrefab()
	{
		U.LoadPrefabIfNeeded(ref mMovingFirePrefab, "Effects/MovingFire");
		return mMovingFirePrefab;
	}
	
	/// <summary>
	/// This uses a two-way split only: device type 1 gets SaleWindow, and every other type, 5
	/// included, gets SaleWindowHD. That differs from most getters, where type 5 also takes the
	/// plain asset.
	/// </summary>
	public static GameObject getSaleWindowPrefab()
	{
		if(FCBinding.GetDeviceType() == 1)
		{
			U.LoadPrefabIfNeeded(ref saleWindowPrefab, "SaleWindow");
		}
		else
		{
			U.LoadPrefabIfNeeded(ref saleWindowPrefab, "SaleWindowHD");
		}
		
		return saleWindowPrefab;
	}
}
