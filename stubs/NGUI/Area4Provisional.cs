// PROVISIONAL stand-in for the NGUI widgets the car uses (area 4, phase 1); area 2 writes NGUI. Delete this file when area 2 is merged.
using UnityEngine;

public class UIWidget : MonoBehaviour { }
public class UILabel : UIWidget { public string text = string.Empty; }
public class UISprite : UIWidget { public float fillAmount = 1f; }
