/*
 * Static helpers for NGUI screens: showing one panel among its siblings, scrolling a clipped panel
 * to an item, toggling red-dot badges, and adding or removing UIGrid items. The grid add and
 * remove helpers flag the grid for repositioning rather than laying it out at once.
 */
using UnityEngine;

public class UI_Utility : MonoBehaviour {

		public static void OpenUIPanel( GameObject theParentPanelGO, GameObject thePanelGO)
		{
				// Siblings are hidden first, so only the given child stays visible among the
				// parent's children.
				DeactiveOtherChild( theParentPanelGO, thePanelGO );
				thePanelGO.SetActive(true);
		}

		public static void SetScrollViewOffset( UIPanel theSV, GameObject theItem )
		{
				// The panel moves up by the item's y while the clip offset moves down by the same
				// amount, keeping the clip area over the item; an item at y -200 gives position y
				// 200 and clip offset y -200.
				theSV.transform.localPosition = new Vector3( theSV.transform.localPosition.x,  -theItem.transform.localPosition.y, theSV.transform.localPosition.z );

				theSV.clipOffset = new Vector2( 0, theItem.transform.localPosition.y );
		}

		public static void SwitchUINewSign( GameObject theGO, bool theB)
		{
				Transform uiNewSign;
				
				// The badge child is looked up by name; objects without it are left unchanged.
				uiNewSign = theGO.transform.Find("Sprite_RedDot");
				if(null != uiNewSign )
				{
						uiNewSign.gameObject.SetActive(theB);
				}
		}
		public static void SwitchUIRemindSign( GameObject theGO, bool theB)
		{
				Transform uiNewSign;
				
				uiNewSign = theGO.transform.Find("Sprite_RedDot_New");
				if(null != uiNewSign )
				{
						uiNewSign.gameObject.SetActive(theB);
				}
		}

		public static void DeactiveOtherChild( GameObject theParent, GameObject theChild)
		{
				Transform tempTrans;
				int childCount;
				
				childCount = theParent.transform.childCount;
				
				// Only direct children are touched, and the kept child is never activated here.
				for(int i = 0 ; i < childCount ; ++i)
				{
						tempTrans = theParent.transform.GetChild(i);
						
						if( theChild != tempTrans.gameObject )
						{
								tempTrans.gameObject.SetActive(false);
						}
				}
		}

		public static void RemoveUIGridAllChild(UIGrid theUIGrid)
		{ 
				foreach( Transform theT in theUIGrid.gameObject.transform )
				{
						Destroy( theT.gameObject);
				}
				theUIGrid.Reposition();
		}

		public static GameObject GetUIGridItemGO( UIGrid theUIGrid, int theIndex )
		{
				// theIndex is 1-based: index 1 returns child 0, and an index past the child count
				// returns null.
				if( theUIGrid.transform.childCount >= theIndex )
				{
						return theUIGrid.transform.GetChild(theIndex - 1).gameObject;
				}
				return null;
		}

		public static GameObject AddUIGridItemByPrefab( UIGrid theUIGrid, GameObject thePrefab  )
		{
				GameObject theGO = null;

				theGO = Instantiate (thePrefab) as GameObject;
				theGO.transform.parent = theUIGrid.transform;
				theGO.transform.localPosition = new Vector3 (0f, 0f, 0f);
				theGO.transform.localScale = new Vector3 (1f, 1f, 1f);
				// Flags the grid to reposition on its next update instead of laying out now.
				theUIGrid.repositionNow = true;

				return theGO;
			
		}

		public static void AddUIGridItem( UIGrid theUIGrid, GameObject theItemGO  )
		{

				theItemGO.transform.parent = theUIGrid.transform;
				theItemGO.transform.localPosition = new Vector3(0f,0f,0f);  
				theItemGO.transform.localScale = new Vector3(1f,1f,1f);
				theUIGrid.repositionNow = true;
		}

		public static void RemoveUIGridItem( UIGrid theUIGrid, GameObject theItemGO  )
		{
				Destroy( theItemGO );
				
				theUIGrid.repositionNow = true;
		}
}
