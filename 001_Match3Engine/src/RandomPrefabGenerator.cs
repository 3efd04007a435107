/*
 * Fills a staggered grid of child instances of random prefabs under this object. It keeps
 * references to them so that the D command can remove them with DestroyImmediate.
 */
using UnityEngine;

public class RandomPrefabGenerator : MonoBehaviour
{
    [SerializeField]
    private int line = 4, colum=4;
    [SerializeField]
    private float z = 0.15f, y = 2.5f, x = 5f;

    [SerializeField]
    private GameObject[] prefabs;

    private float stepX = 0, stepY = 0, stepZ = 0;

    private GameObject[] tmpObjs;
    private int curruntRandomNum;
    private int randomValue;

    [ContextMenu("G")]
    private void GeneratePrefabs() {

        stepX = 0;
        stepY = 0;
        stepZ = 0;

        // After every instance, a new random index is drawn until it differs from the current one,
        // so no two consecutive instances use the same prefab.
        randomValue = Random.Range(0, prefabs.Length);
        curruntRandomNum = randomValue;

        tmpObjs = new GameObject[colum * line];
        int j = 0;
        for (int i = 0; i < colum; i++)
        {
            // Each inner run starts at the saved point and advances by x and y per instance. After
            // each run the start point moves by +y and -x, so with x 5 and y 2.5 the second run
            // begins at (-5, 2.5). stepZ is never reset between runs, so each instance has a
            // larger Z than the one before.
            float saveStepX = stepX;
            float saveStepY = stepY;

            for (int l = 0; l <= line - 1; l++)
            {
                GameObject go = Instantiate(prefabs[curruntRandomNum], gameObject.transform);
                go.transform.localPosition = new Vector3(saveStepX,saveStepY,stepZ);
                tmpObjs[j] = go;

                saveStepX += x;
                saveStepY += y;
                stepZ += z;
                j++;

                if (curruntRandomNum == randomValue) {
                    do
                    {
                        randomValue = Random.Range(0, prefabs.Length);
                    }
                    while (curruntRandomNum == randomValue && prefabs.Length > 1);

                    curruntRandomNum = randomValue;
                }
            }

            stepY += y;
            stepX -= x;
        }
    }

    
    [ContextMenu("D")]
    private void DelObjs()
    {

        for (int i = 0; i < tmpObjs.Length; i++)
        {
            DestroyImmediate(tmpObjs[i]);
        }
    }
}
