using UnityEngine;

public delegate void CallbackWithParam(object obj);

public delegate void CallbackNoneParam();

/// <summary>
/// Fills one list cell (the cell's object, its data row); UIScrollList takes this form.
/// </summary>
public delegate void InitCellCallDelegate(GameObject cell, object obj);

/// <summary>
/// Fills one list cell (the cell's object, its data row); NAbsPanel's lists take this form.
/// </summary>
public delegate void InitCellDelegate(GameObject cell, object obj);

public delegate void AICallback(object obj);
