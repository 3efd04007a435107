using UnityEngine;

[System.Serializable]
public struct MinMaxValue
{
    public float min;
    public float max;

    public MinMaxValue(float minValue, float maxValue)
    {
        this.min = minValue;
        this.max = maxValue;
    }

    public float GetRandom()
    {
        return Random.Range(min, max);
    }
}

public class BaseAnimalAI : MonoBehaviour
{
    public string animalName;

    /// <summary>
    /// Type of animal. Visible in Spawner as empty object name
    /// </summary>
    public AnimalType animalType;

    /// <summary>
    /// If true AI starts after spawn.
    /// </summary>
    public bool isAIRunning;

    /// <summary>
    /// Current way variant for animal in UnicalHunter game
    /// </summary>
    [HideInInspector]
    public int currentAnimalWay = 0;

    /// <summary>
    ///  For UnicalHunter receives by SetData function from AnimalsController script
    /// </summary>
    [HideInInspector]
    public AnimalData currentData;

    /// <summary>
    /// Removes animal from scene
    /// </summary>
    protected virtual void RemoveAnimal()
    {
        // Send this animal to controller to draw trails in RoadMap game mode
        if (MonoSingleton<AnimalsController>.HasInstance)
            MonoSingleton<AnimalsController>.Instance.OnRemoveAnimalFromScene(this);

        // Destroy game object
        Destroy(transform.parent.gameObject);
    }
}
