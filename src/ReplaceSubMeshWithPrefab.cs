/*
 * Replaces named children with prefab instances at startup, keeping each child's pose and scale,
 * then destroys the child; Reset fills the list with one entry per distinct child name.
 */
using System.Linq;
using UnityEngine;

[System.Serializable]
public class PrefabReplacement
{
	public string childName;
	public GameObject prefab;
}

public class ReplaceSubMeshWithPrefab : MonoBehaviour {

	public PrefabReplacement[] replacements;
	
	void Start ()
	{
		foreach (var a in replacements)
		{
			var child = transform.FindChild(a.childName);
			
			if (child != null && a.prefab != null)
			{
				var newChild = Instantiate(a.prefab) as GameObject;
				
				newChild.transform.position = child.transform.position;
				newChild.transform.rotation = child.transform.rotation;
				
				// Parenting after the world pose is set keeps that pose, and scale is copied
				// afterwards as a local value.
				newChild.transform.parent = transform;
				newChild.transform.localScale = child.transform.localScale;
				
				Destroy(child.gameObject);
			}
		}
	}
	
	// Is called on "Reset" in the inspector when this script is only added to the parent
	void Reset()
	{
		replacements = transform.Cast<Transform>().Select(t => t.gameObject.name).Distinct().Select(n => {return new PrefabReplacement{childName = n};}).ToArray();
	}
}
