/*
 * Shows a friends leaderboard. On enable the friends are sorted by experience, highest first. The
 * three podium views are filled from PlayerFriendsAPI's first, second and third getters, and the
 * rest of the sorted list is shown ten per page in tops. Next and Prev wrap around between pages.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Framework;


public class SocialTopPanel : MonoBehaviour
{
	private const int NUMBER_ITEMS_ON_PAGE = 10;
	
	public SocialTopView top_1;
	public SocialTopView top_2;
	public SocialTopView top_3;
	
	public SocialTopView[] tops;
	
	private int currentPage = 0;
	
	List<FriendData> friendDatas;
	
	public UIButton closeButton;
	public UIButton nextButton;
	public UIButton prevButton;
	
	void OnEnable()
	{
		friendDatas = PlayerFriendsAPI.getFriends ().OrderByDescending(f => f.getExp()).ToList();

		UpdateTops();
	}
	
	void UpdateTops()
	{
		closeButton.SetValueChangedDelegate(CloseButtons);
		nextButton.SetValueChangedDelegate((IUIObject nb)=>{NextButton();});
		prevButton.SetValueChangedDelegate((IUIObject pb)=>{PrevButton();});
		
		currentPage = 0;
		
		top_1.ResetView();
		top_2.ResetView();
		top_3.ResetView();
		
		if (PlayerFriendsAPI.existFriend1st())
		{
			top_1.Setup(PlayerFriendsAPI.getFriend1st());
		}
		
		if (PlayerFriendsAPI.existFriend2nd())
		{
			top_2.Setup(PlayerFriendsAPI.getFriend2nd());
		}
		
		if (PlayerFriendsAPI.existFriend3rd())
		{
			top_3.Setup(PlayerFriendsAPI.getFriend3rd());
		}
		
		LoadPage(currentPage);
	}
	
	void NextButton()
	{
		if (NumberPages == 0)
			return;
		
		currentPage++;
		
		if (currentPage == NumberPages) 
		{
			currentPage = 0;
		}
		
		LoadPage(currentPage);
	}
	
	void PrevButton()
	{
		if (NumberPages == 0)
			return;
		
		currentPage--;
		
		if (currentPage < 0) 
		{
			currentPage = NumberPages - 1;
		}
		
		LoadPage(currentPage);
	}
	
	public void LoadPage(int page)
	{
		ResetTops();
		
		if (NumberPages > 0)
		{
			// Page p shows sorted indices from p*10+3 onward, capped at the end of the list. For
			// example, with 25 friends, page 2 puts indices 23 and 24 in tops[0] and tops[1].
			for (int i = page * NUMBER_ITEMS_ON_PAGE; 
			     i < Math.Min((page + 1) * NUMBER_ITEMS_ON_PAGE, friendDatas.Count - 3); i++)
			{
				tops[i - page * NUMBER_ITEMS_ON_PAGE].Setup(friendDatas[i + 3]);
			}
		}
	}
	
	public int NumberPages
	{
		get
		{
			// This is the ceiling of (count - 3) / 10, or 0 with three friends or fewer, which
			// also makes Next and Prev do nothing. For example, 13 friends give 1 page and 14 give
			// 2.
			if (friendDatas.Count <= 3)
			{
				return 0;
			}
			
			if ((friendDatas.Count - 3)%NUMBER_ITEMS_ON_PAGE == 0)
				return (friendDatas.Count - 3)/NUMBER_ITEMS_ON_PAGE;
			else
				return (friendDatas.Count - 3)/NUMBER_ITEMS_ON_PAGE + 1;
		}
	}
	
	void ResetTops()
	{
		for (int i = 0; i < tops.Length; i++)
		{
			tops[i].ResetView();
		}
	}

	void CloseButtons(IUIObject obj)
	{
		// Closing is ignored while a modal dialog exists; SocialController.Hide destroys the panel
		// after its transition.
		if (!Utility.ExistModalDialog)
		{
			Singleton<SocialController>.GetSingleton(false).Hide();

		}
	}
}
