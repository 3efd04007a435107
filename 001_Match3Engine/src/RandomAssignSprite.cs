/*
 * Editor tools for random scattering. FillRandomSprite gives each object in soursePull a random
 * sprite and jitters its x and y by up to maxRandomValue. FillRandomObj replaces each descendant
 * transform with a random prefab at a jittered copy of its position, then destroys the original.
 */
using UnityEngine;

public class RandomAssignSprite : MonoBehaviour {
    public GameObject[] randomPullObj;
    public Sprite[] randomPullSprite;
    public GameObject[] soursePull;
    public float maxRandomValue;


    [ContextMenu("FillSprite")]
    void FillRandomSprite()
    {

        for (int i = 0; i < soursePull.Length; i++)
        {
            // The int overload of Random.Range excludes its upper bound, so any index from 0 to
            // Length - 1 can be picked.
            int rand = Random.Range(0,randomPullSprite.Length); 
            soursePull[i].GetComponent<SpriteRenderer>().sprite = randomPullSprite[rand];
            // z is kept as it was. For example, with x = 2 and maxRandomValue 0.5, the new x lies
            // between 1.5 and 2.5.
            soursePull[i].transform.position = new Vector3(Random.Range(soursePull[i].transform.position.x - maxRandomValue, soursePull[i].transform.position.x + maxRandomValue), Random.Range(soursePull[i].transform.position.y - maxRandomValue, soursePull[i].transform.position.y + maxRandomValue), soursePull[i].transform.position.z);
        }
    }

    [ContextMenu("FillObj")]
    void FillRandomObj()
    {
        Transform[] sourseT = GetComponentsInChildren<Transform> (true);
		// Index 0 is this object's own transform, so starting at 1 keeps the root from being
		// replaced and destroyed.
		for (int i = 1; i < sourseT.Length; i++) 
        {
			// Destroying an earlier parent also destroys its children, and Unity's == then reports
			// their later entries as null, so they are skipped.
			if (sourseT[i] != null) {
				int rand = Random.Range (0, randomPullObj.Length);
                print(rand);

				GameObject go=GameObject.Instantiate (randomPullObj [rand], this.gameObject.transform);
				go.transform.position = new Vector3 (
					                        Random.Range (sourseT [i].transform.position.x - maxRandomValue,
						                        sourseT [i].transform.position.x + maxRandomValue),
					                        Random.Range (sourseT [i].transform.position.y - maxRandomValue,
						                        sourseT [i].transform.position.y + maxRandomValue),
					                        sourseT [i].transform.position.z);

				// The source's local rotation values become the new object's world rotation.
				go.transform.rotation = new Quaternion (sourseT [i].transform.localRotation.x,
					sourseT [i].transform.localRotation.y,
					sourseT [i].transform.localRotation.z,
					sourseT [i].transform.localRotation.w);

				DestroyImmediate (sourseT [i].gameObject);
			}

		}
		sourseT = null;
    }
}
