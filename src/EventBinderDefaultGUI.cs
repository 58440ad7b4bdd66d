/*
 * Wires the Button on the same object to a public method named mName, found by reflection on comp
 * or on the scene's DfManager, and invokes that method with no arguments on every click.
 */
using UnityEngine;
using System.Reflection;
using UnityEngine.UI;

public class EventBinderDefaultGUI : MonoBehaviour
{
	public Component comp;
	public string mName;
	private System.Type mType = typeof(DfManager);
	private Button button;
	// Use this for initialization
	void Awake ()
    {
		if (comp == null || comp.gameObject.name == "DfManager") { comp = FindObjectOfType<DfManager>(); }
		if (comp != null)
		{
			mType = comp.GetType();
			
			if (mName != string.Empty)
			{
				MethodInfo method = mType.GetMethod(mName); 
				button = gameObject.GetComponent<Button>();
				button.onClick.AddListener(() => { method.Invoke(comp, null); });
			}
			else
			{
				Debug.LogError("mName je prazan "+gameObject.name);
			}
		}
	}
}
