/*
 * Shows the player's items from PlayerStuffAPI six per page. It rebinds the buttons and reloads
 * the current page each time it is enabled. Paging wraps at both ends and uses a page count
 * rounded up.
 */
using UnityEngine;
using System;
using System.Linq;
using Framework;

public class InventoryStuffPanel : MonoBehaviour {

	private const int NUM_VIEWS_ON_PAGE = 6;
    public UIButton next;
    public UIButton prev;
    public InventoryStuffView[] views;

    private int currentPage = 0;

    private void resetViews() {
        foreach (InventoryStuffView stuffView in views) {
            stuffView.resetView();
        }
    }

    private int getNumberPages() {
        return PlayerStuffAPI.getItems().Count % NUM_VIEWS_ON_PAGE == 0
            ? PlayerStuffAPI.getItems().Count / NUM_VIEWS_ON_PAGE
            : PlayerStuffAPI.getItems().Count / NUM_VIEWS_ON_PAGE + 1;
    }

    private void loadPage(int page)
    {
        var items = PlayerStuffAPI.getItems();
        // Views are cleared before the check, so an empty or null list leaves every view blank.
        resetViews();
        if (items != null && items.Count > 0) {
            for (int i = page * NUM_VIEWS_ON_PAGE; i < Math.Min((page + 1) * NUM_VIEWS_ON_PAGE, items.Count); i++) {
                views[i - page * NUM_VIEWS_ON_PAGE].initWithItem(items[i]);
            }
        }
    }

    private void onNext(IUIObject btn) {
        currentPage++;
        // With zero items the page count is 0, so next wraps to page 0. Previous lands on -1,
        // which loadPage skips because the list is empty.
        if (currentPage >= getNumberPages()) {
            currentPage = 0;
        }
        loadPage(currentPage);
    }

    private void onPrev(IUIObject btn) {
        currentPage--;
        if (currentPage < 0) {
            currentPage = getNumberPages() - 1;
        }
        loadPage(currentPage);
    }

    void OnEnable() {
        next.SetValueChangedDelegate(onNext);
        prev.SetValueChangedDelegate(onPrev);
        loadPage(currentPage);
    }
}
