/*
 * Shows store products six per page, with next and previous buttons that wrap around. Products are
 * read from the parsed resources each time a page loads. The first OnEnable returns early, so the
 * buttons are bound and a page is loaded only from the second enabling on.
 */
using UnityEngine;
using System;
using System.Linq;
using Framework;

public class StoreStuffPanel : Singleton<StoreStuffPanel> {

    const int NUMBER_VIEWS_ON_PAGE = 6;

    public UIButton next;
    public UIButton prev;
    public StoreStuffProductView[] views;

	private int currentPage = 0;
    private bool isFirstTime = true;

    void OnEnable() {
        if (isFirstTime) {
            isFirstTime = false;
            return;
        }

        next.SetValueChangedDelegate(onNext);
        prev.SetValueChangedDelegate(onPrev);
        loadPage(currentPage);
    }

    private void resetViews() {
        foreach (StoreStuffProductView view in views) {
            view.resetView();
        }
    }

    public void updateCollectedTexts() {
        foreach (StoreStuffProductView view in views) {
            view.updateCollectedText();
        }
    }

    /// <summary>
    /// Ceiling division: 13 products give 13/6 = 2 plus 1 for the remainder, so 3 pages, while 12
    /// products give exactly 2.
    /// </summary>
    private int getNumOfPage() {
        return GS.resourceParser.getStuffProducts().Count % NUMBER_VIEWS_ON_PAGE == 0
            ? GS.resourceParser.getStuffProducts().Count / NUMBER_VIEWS_ON_PAGE
            : GS.resourceParser.getStuffProducts().Count / NUMBER_VIEWS_ON_PAGE + 1;
    }

    private void loadPage(int page)
    {
        var products = GS.resourceParser.getStuffProducts();
        // Views are reset only when a product list exists; without one, the previous page stays
        // shown.
        if (products != null) {
            resetViews();
			// The page index maps to a product range. For example, page 2 of 13 products covers
			// only index 12, which fills views[0] and leaves the other views reset.
			for (int i = page*NUMBER_VIEWS_ON_PAGE; i < Math.Min((page+1)*NUMBER_VIEWS_ON_PAGE, products.Count); i++) {
                views[i - page*NUMBER_VIEWS_ON_PAGE].initWithProduct(products[i]);
            }
        }
    }

    private void onPrev(IUIObject btn) {
		currentPage--;
		if (currentPage < 0) {
            currentPage = getNumOfPage() - 1;
        }
        loadPage(currentPage);
    }

    private void onNext(IUIObject btn) {
		currentPage++;
		if (currentPage >= getNumOfPage()) {
            currentPage = 0;
        }
        loadPage(currentPage);
    }
}
