/*
 * Keeps the left and right arrow buttons of two coverflow carousels in step with each carousel's
 * selected index. Each button handler moves the selection by one, then re-runs a check that hides
 * and disables the arrow at whichever edge the selection reached and shows the opposite one. The
 * item carousel and its buttons are looked up by scene object name on every check, while the main
 * carousel uses its assigned fields.
 */
using System.Linq;
using UnityEngine;
using Parse;

public class CoverController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static CoverController Instance;

    public dfCoverflow cover;
    public dfCoverflow itemCover;
    public int index;
    public int itemIndex;
    public int maxIndexCount;
    public int itemMaxIndexCount;
    public dfButton leftBtn;
    public dfButton rightBtn;

    public dfButton ItemLeftBtn;
    public dfButton itemRightBtn;


    void Awake()
    {
        Instance = this;
    }


    void Start()
    {
        ButtonsHide();
        ItemButtonsHide();
    }

    void LateUpdate()
    {

    }

    void ButtonsHide()
    {
        // Each edge branch runs only while that arrow is still visible. With a single entry (count
        // 1), index 0 matches the first branch, which hides left but shows right.
        if (cover.selectedIndex == 0 && leftBtn.IsVisible == true)
        {
            leftBtn.IsVisible = false;
            leftBtn.IsEnabled = false;

            rightBtn.IsVisible = true;
            rightBtn.IsEnabled = true;
        }
        else if (cover.selectedIndex == cover.count - 1 && rightBtn.IsVisible == true)
        {
            rightBtn.IsVisible = false;
            rightBtn.IsEnabled = false;

            leftBtn.IsVisible = true;
            leftBtn.IsEnabled = true;
        }
        else if (cover.selectedIndex > 0 && cover.selectedIndex < cover.count - 1)
        {
            leftBtn.IsVisible = true;
            leftBtn.IsEnabled = true;
            rightBtn.IsVisible = true;
            rightBtn.IsEnabled = true;
        }
    }

    public void ItemButtonsHide()
    {
        // These lookups run on every call, so objects renamed or removed in the scene make
        // GameObject.Find return null and this line throw.
        itemCover = GameObject.Find("Item Scroll Panel").GetComponent<dfCoverflow>();
        ItemLeftBtn = GameObject.Find("ItemLeftBtn").GetComponent<dfButton>();
        itemRightBtn = GameObject.Find("ItemRightBtn").GetComponent<dfButton>();

        if (itemCover.selectedIndex == 0 && ItemLeftBtn.IsVisible == true)
        {
            Debug.Log("SElect index item==0, hide left button, unhide right");
            ItemLeftBtn.IsVisible = false;
            ItemLeftBtn.IsEnabled = false;

            itemRightBtn.IsVisible = true;
            itemRightBtn.IsEnabled = true;
        }
        else if (itemCover.selectedIndex == itemCover.count - 1 && itemRightBtn.IsVisible == true)
        {
            Debug.Log("right border, hide right button, unhide left");

            itemRightBtn.IsVisible = false;
            itemRightBtn.IsEnabled = false;

            ItemLeftBtn.IsVisible = true;
            ItemLeftBtn.IsEnabled = true;
        }
        else if (itemCover.selectedIndex > 0 && itemCover.selectedIndex < itemCover.count - 1)
        {
            Debug.Log("lover from right and highe from left all button unhide");

            ItemLeftBtn.IsVisible = true;
            ItemLeftBtn.IsEnabled = true;
            itemRightBtn.IsVisible = true;
            itemRightBtn.IsEnabled = true;
        }
    }

    public void LeftBtn()
    {
        // There is no bounds check here; staying in range relies on the edge arrow being hidden
        // and disabled.
        cover.selectedIndex--;
        ButtonsHide();
    }

    public void RightBtn()
    {
        cover.selectedIndex++;
        ButtonsHide();
    }

    public void LeftBtnItem()
    {
        itemCover.selectedIndex--;
        ItemButtonsHide();
    }

    public void RightBtnItem()
    {
        itemCover.selectedIndex++;
        ItemButtonsHide();
    }
}
