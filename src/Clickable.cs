/*
 * On a click, passes this object's info text to the LANNORIX_sideBar on codeParent and shows
 * tagText at the mouse for ten seconds.
 */
using UnityEngine;
using System.Collections;
using System;

	
[Serializable]
public class Clickable : MonoBehaviour
{
	
	public GameObject codeParent;
	public string thisObjectInfo;
	public GUIText gText;
	public String tagText;
	
	public IEnumerator OnMouseDown() {
		codeParent.GetComponent<LANNORIX_sideBar>().infoText = thisObjectInfo;
		gText.enabled = true;
		gText.text = tagText;
		var mPos = Input.mousePosition;
		Debug.Log(mPos.x + "---" + mPos.y);
		// The offset is measured from screen centre: a click at (612, 384) on a 1024 by 768 screen
		// gives (100, 0).
		gText.pixelOffset = new Vector2( (mPos.x - Screen.width/2f), (mPos.y - Screen.height/2f));
	
		yield return new WaitForSeconds(10);
		gText.enabled = false;
	}

	public void Main()
	{
	}	
}
