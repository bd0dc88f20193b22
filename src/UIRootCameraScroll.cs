/*
 * Builds a scrollable list of cells that is drawn by a dedicated scroll camera and clipped to a
 * viewport set by two corner objects. initCScrollView stores every setting, then finds or creates
 * a named UITable under listOffsetObj and fills it through UIScrollList. It then links each cell's
 * drag handler to the draggable camera, points the anchor and viewport at the view camera, and
 * moves the scroll camera after a delay. The _isMoveToCell flag set by moveToCellView blocks later
 * delayed moves, so a jump to one cell is not undone.
 */
using UnityEngine;
using System.Collections;

public class UIRootCameraScroll : MonoBehaviour
{
    private string tableNamePre = "UITableView";
    private string tableName = string.Empty;

    /// <summary>
    /// Assigned in the constructor, so it refers to the instance constructed most recently.
    /// </summary>
    public static UIRootCameraScroll self;
    public UICamera scrollCamera;
    public UIAnchor viewAnchor;
    public GameObject listOffsetObj;
    private UIDraggableCamera _scrollDCamera;
    private UITable _curListTable;
    private UICamera _viewCamera;
    private GameObject _viewportTpLtObj;
    private GameObject _viewportBtRtObj;
    private GameObject _prefableObj;
    private GameObject _moveSpellCell;
    private ArrayList _aList;
    private System.Type _iType;
    private InitCellCallDelegate initCallBack;

    private Vector4 size;
    private Vector2 scrollPosXY;
    private Vector2 tablePadding;
    private int tableColumns;
    private bool isShow;

    private bool _isMoveToCell;

    public UIDraggableCamera scrollDCamera
    {
        get { return _scrollDCamera; }
        set { _scrollDCamera = value; }
    }

    public UITable curListTable
    {
        get { return _curListTable; }
        set { _curListTable = value; }
    }

    public UICamera viewCamera
    {
        get { return _viewCamera; }
        set { _viewCamera = value; }
    }

    public GameObject viewportTpLtObj
    {
        get { return _viewportTpLtObj; }
        set { _viewportTpLtObj = value; }
    }

    public GameObject viewportBtRtObj
    {
        get { return _viewportBtRtObj; }
        set { _viewportBtRtObj = value; }
    }

    public GameObject prefableObj
    {
        get { return _prefableObj; }
        set { _prefableObj = value; }
    }

    public ArrayList aList
    {
        get { return _aList; }
        set { _aList = value; }
    }

    public System.Type iType
    {
        get { return _iType; }
        set { _iType = value; }
    }

    public UIRootCameraScroll()
    {
        self = this;
    }

    /// <summary>
    /// Horizontal preset: a scroll scale of (1,0) lets the draggable camera move only along x, with
    /// padding 10 horizontally and 2 vertically, and 0 table columns.
    /// </summary>
    public void initCScrollXView(Vector4 wrapSize, ArrayList list, GameObject preObj, System.Type typ, GameObject topLt, GameObject botRt,UICamera vc, InitCellCallDelegate callBackWhenInit,string tableOrder = "")
    {
        Vector2 xY = Vector2.one;
        Vector2 tabPad = new Vector2(10, 2);
        xY.y = 0;
        initCScrollView(wrapSize, xY, tabPad, 0, list, preObj, typ, topLt, botRt, vc, callBackWhenInit, tableOrder);
    }

    /// <summary>
    /// Vertical preset: a scroll scale of (0,1) lets the camera move only along y, with padding 2
    /// horizontally and 10 vertically.
    /// </summary>
    public void initCScrollYView(Vector4 wrapSize, ArrayList list, GameObject preObj, System.Type typ, GameObject topLt, GameObject botRt, UICamera vc, InitCellCallDelegate callBackWhenInit, string tableOrder = "")
    {
        Vector2 xY = Vector2.one;
        Vector2 tabPad = new Vector2(2, 10);
        xY.x = 0;
        initCScrollView(wrapSize, xY, tabPad, 0, list, preObj, typ, topLt, botRt, vc, callBackWhenInit, tableOrder);
    }

    /// <summary>
    /// tableOrder is appended to the table name, so lists that use the same cell type can keep
    /// separate tables under listOffsetObj.
    /// </summary>
    public void initCScrollView(Vector4 wrapSize, Vector2 scrollXY, Vector2 tabPadding, int tableColumns, ArrayList list, GameObject preObj, System.Type typ, GameObject topLt, GameObject botRt,UICamera vc, InitCellCallDelegate callBackWhenInit, string tableOrder = "")
    {
        // Clearing the flag re-enables the delayed camera moves that an earlier moveToCellView
        // blocked.
        _isMoveToCell = false;
        tableName = tableNamePre + tableOrder;
        this.tableColumns = tableColumns;
        this.scrollPosXY = scrollXY;
        this.tablePadding = tabPadding;
        this.size = wrapSize;
        this.aList = list;
        this.prefableObj = preObj;
        this.iType = typ;
        this.viewportTpLtObj = topLt;
        this.viewportBtRtObj = botRt;
        this.viewCamera = vc; 
        this.initCallBack = callBackWhenInit;
        //设置摄影机位置深度
        resetScrollCameraDepth();
        // Must be fetched before initCurTableView, because refreshCurTableCell and initCameraView
        // hand this camera to drag handlers.
        scrollDCamera = scrollCamera.GetComponent<UIDraggableCamera>();  
        initCurTableView();
        // isShow is false when initCameraView found a corner, the view camera or list data
        // missing, so the whole scroll root is switched off.
        gameObject.SetActive(isShow);
    }

    private void initCurTableView()
    {
        // The list comes first, because initCameraView bails out and clears isShow unless
        // initListView set it.
        initListView();
        initCameraView();
    }

    private void initListView()
    {
        // A missing list, prefab, cell type or callback skips building the table entirely.
        if (aList == null || prefableObj == null || iType == null || initCallBack == null)
        {
            return;
        }

        isShow = true;
        // Reuses a table with the same name whose first cell carries iType, or creates a new one.
        curListTable = getUITableInOffset();
        UIScrollList.reListForTable(curListTable, prefableObj, aList, iType, initCallBack);
        refreshCurTableCell();
        curListTable.gameObject.SetActive(true);
    }

    private void initCameraView()
    {
        if (!isShow || viewportTpLtObj == null || viewportBtRtObj == null || viewCamera == null)
        {
            isShow = false;
            return;
        }

        isShow = true;
        // The camera move is delayed by 0.2 seconds only when this call changed the anchor's or
        // the viewport's camera; otherwise it is scheduled with zero delay.
        float tFloat = 0.0f;
        //停用SpringPosition
        SpringPosition sp = scrollCamera.GetComponent<SpringPosition>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        //设置UIDraggableCamera
        UIDragCamera uidc = viewportBtRtObj.transform.parent.GetComponent<UIDragCamera>();
        // The drag receiver is looked up on the parent of the bottom-right corner object.
        if (uidc != null)
        {
            uidc.draggableCamera = scrollDCamera;
        }
        //设置滚动百分比
        scrollDCamera.scale = scrollPosXY;

        //设置Viewport
        Camera newCamera = viewCamera.camera;
        if (newCamera != viewAnchor.uiCamera)
        {
            viewAnchor.uiCamera = newCamera;
            tFloat = 0.2f;
        }
        UIViewport uiViewport = scrollCamera.GetComponent<UIViewport>();
        if (uiViewport != null)
        {
            if (newCamera != uiViewport.sourceCamera)
            {
                uiViewport.sourceCamera = newCamera;
                tFloat = 0.2f;
            }
            uiViewport.topLeft = viewportTpLtObj.transform;
            uiViewport.bottomRight = viewportBtRtObj.transform;
            // The inverse of the zoom value; for example, zoomValue 2 gives fullSize 0.5.
            uiViewport.fullSize = 1 / NSetZoom.zoomValue;
        }
        resetCamerPosInvoke(tFloat);
    }

    /// <summary>
    /// Once moveToCellView has run, every request is ignored until the next initCScrollView clears
    /// the flag.
    /// </summary>
    public void resetCamerPosInvoke(float timeF = 0.2f)
    {
        if (_isMoveToCell)
        {
            return;
        }
        Invoke("resetCamerPos", timeF);
    }

    /// <summary>
    /// Adds the listOffsetObj offset to the anchor position and shifts it by half the wrap size
    /// minus z and w. For example, size (400,300,20,10) with both positions at zero gives x = 200 -
    /// 20 = 180 and y = -(150 - 10) = -140.
    /// </summary>
    public void resetCamerPos()
    {
        Vector3 vLocalPos = viewAnchor.transform.localPosition;
        Vector3 vOffPos = listOffsetObj.transform.localPosition;
        Vector3 newLoaclPos = vLocalPos;
        newLoaclPos.x += (vOffPos.x + (size.x / 2 - size.z));
        newLoaclPos.y += (vOffPos.y - (size.y / 2 - size.w));
        scrollCamera.transform.localPosition = newLoaclPos;
    }

    /// <summary>
    /// Only deactivates the table, which stays under listOffsetObj, so getUITableInOffset can find
    /// it again by name.
    /// </summary>
    public void hideCurView()
    {
        if (curListTable != null)
        {
            curListTable.gameObject.SetActive(false);
            curListTable = null;
        }
    }

    /// <summary>
    /// Deactivates every child of listOffsetObj, not just the current table.
    /// </summary>
    public void hideOffsetChildrensView()
    {
        curListTable = null;
        int count = listOffsetObj.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = listOffsetObj.transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The first child wins if it has a UITable, its name equals tableNameStr and its first child
    /// has an iSType component; otherwise the result is null. A table with no cells never matches,
    /// so a fresh one gets created.
    /// </summary>
    public UITable getUITableInOffset(string tableNameStr, System.Type iSType)
    {
        UITable retUiTable = null;
        int count = listOffsetObj.transform.GetChildCount();
        for (int i = 0; i < count; i++)
        {
            Transform child = listOffsetObj.transform.GetChild(i);
            UITable cUT = child.GetComponent<UITable>();
            if (cUT != null && child.childCount > 0)
            {
                Transform grandChild = child.GetChild(0);
                if (grandChild != null && grandChild.GetComponent(iSType) != null && child.name.Equals(tableNameStr))
                {
                    retUiTable = cUT;
                    break;
                }
            }
        }
        return retUiTable;
    }


    /// <summary>
    /// A new table sits at the local origin of listOffsetObj with unit scale, on the same layer as
    /// this object.
    /// </summary>
    private UITable getUITableInOffset()
    {
        UITable retUiTable = getUITableInOffset(tableName, iType);
        if (retUiTable == null)
        {
            GameObject go = new GameObject(tableName);
            retUiTable = go.AddComponent<UITable>();
            retUiTable.columns = tableColumns;
            retUiTable.padding = tablePadding;
            retUiTable.sorted = true;
            go.transform.parent = listOffsetObj.transform;
            go.transform.localScale = Vector3.one;
            Vector3 ggg = Vector3.zero;
            go.transform.localPosition = ggg;
            NGUITools.SetLayer(go, gameObject.layer);
        }
        return retUiTable;
    }

    /// <summary>
    /// Only direct children of the table are checked. This runs after each build and each append so
    /// that newly added cells are also linked to the scroll camera.
    /// </summary>
    private void refreshCurTableCell()
    {
        if (curListTable != null)
        {
            int count = curListTable.transform.GetChildCount();
            for (int i = 0; i < count; i++)
            {
                Transform child = curListTable.transform.GetChild(i);
                UIDragCamera cUI = child.GetComponent<UIDragCamera>();
                if (cUI != null)
                {
                    cUI.draggableCamera = scrollDCamera;
                }
            }
        }
    }

    public void appendListToCurTableCell(ArrayList appendList, int index)
    {
        appendListToCurTableCell(prefableObj, appendList, iType, index, initCallBack);
    }

    public void appendListToCurTableCell(ArrayList appendList, int index, InitCellCallDelegate appendICBack)
    {
        appendListToCurTableCell(prefableObj, appendList, iType, index, appendICBack);
    }

    /// <summary>
    /// Does nothing without a current table, list, type or callback; the prefab is not checked.
    /// index is passed on unchanged to UIScrollList.
    /// </summary>
    public void appendListToCurTableCell(GameObject appendPrefable, ArrayList appendList, System.Type appendType, int index, InitCellCallDelegate appendICBack)
    {
        if (curListTable != null && appendList != null && appendICBack != null && appendType != null)
        {
            UIScrollList.appendListForTable(curListTable, appendPrefable, appendList, appendType, index, appendICBack);
            refreshCurTableCell();
        }
    }

    /// <summary>
    /// The flag is set before the 0.5-second delay, so any resetCamerPosInvoke during the wait, or
    /// after it, is skipped.
    /// </summary>
    public void moveToCellView(GameObject obj)
    {
        _isMoveToCell = true;
        _moveSpellCell = obj;
        Invoke("invokeMoveToCellView", 0.5f);
    }

    /// <summary>
    /// Uses whatever curListTable is when the delay fires, which is null if hideCurView ran in
    /// between.
    /// </summary>
    private void invokeMoveToCellView()
    {
        UIScrollList.moveListShowSpecificCellCamera(scrollDCamera, curListTable, _moveSpellCell);
    }

    //default depth is 2
    public void resetScrollCameraDepth(int depth = 2)
    {
        if (scrollCamera.camera != null)
        {
            scrollCamera.camera.depth = depth;
        }
        // Camera input is enabled only for depth 2 or more; a lower depth still gets set but
        // switches the UICamera off.
        scrollCamera.enabled = depth >= 2;
    }
}
