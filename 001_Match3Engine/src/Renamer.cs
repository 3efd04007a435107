/*
 * Context-menu tools that rename objects in this hierarchy, copy object names into
 * BuildingGameObject.buildingName, name objects after their sprites, and set the material on every
 * UI Image below this object.
 */
using UnityEngine;


public class Renamer : MonoBehaviour {

    [ContextMenu("Rename")]
    void Rename()
    {
        parentName = gameObject.name;
        objects = gameObject.GetComponentsInChildren<Transform>(true);
        // The first transform returned is the root itself, so starting at -1 numbers the children
        // objName0, objName1, and so on. The root's name is restored afterwards.
        int i = -1;
        foreach (Transform ch in objects)
        {
            ch.name = objName + i;
            i++;
        }

        gameObject.name = parentName;
    }

    [ContextMenu("RenameBuildingGameObject")]
    void RenameBuildingGameObject()
    {
        BuildingGameObject[] bgo = GetComponentsInChildren<BuildingGameObject>(true);

        for (int i = 0; i < bgo.Length; i++)
        {
            bgo[i].buildingName = bgo[i].gameObject.name;
        }
    }

    [ContextMenu("RenameFromSprite")]
    void RenameFromSprite()
    {
        int i = 0;
        sp = GetComponentsInChildren<SpriteRenderer>(true);
        foreach(SpriteRenderer sp_ in sp)
        {
            // Each renderer's object takes its sprite's name; the counter i is not read.
            sp_.gameObject.name = sp_.sprite.name + "";
            i++;
        }
    }

	[ContextMenu("S")]
	void SwitchMat()
	{
		UnityEngine.UI.Image[] images=GetComponentsInChildren<UnityEngine.UI.Image>(true);
		for (int i = 0; i < images.Length; i++) {
			images [i].material = material;
			print (images[i].gameObject.name);
		}
	}

    Transform[] objects;
    string parentName;
    public string objName = "Mud_";
    SpriteRenderer[] sp;
	public Material material;

}
