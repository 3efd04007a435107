
/*
 * Pooled UI list of lockable objects, keyed by Id. UpdateContainer adds a UI entry for each plant
 * that does not have one yet, initialises it, updates its image and selects the first one by
 * simulating an icon click. The scroll arrows appear once there are more than four plants. The
 * left and right buttons move the scroll view by a fixed normalized step.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGardenContainer : UIContainerWithPool<UILockedObject, BaseLockedObject>
{
    public GameObject arrows;

    [HideInInspector]
    public UIPlantElement selectedPlantElement;

    private float _horNormPosStep = 0.3f;

    public ScrollRect scrollRect;

    protected override string GetKey(BaseLockedObject origin)
    {
        return origin.Id;
    }

    public void UpdateContainer()
    {
        var plantElements = GameController.Instance.MagicBox.GetAllPlantElements();
        // The first plant is selected on every call, not only when it is first added.
        bool isFirst = true;
        uint itemsCount = 0;

        foreach(var plant in plantElements)
        {
            if(!Contains(plant))
            {
                Add(plant);
            }

            var element = (UIPlantElement)GetByOrigin(plant);
            element.ParentContainer = this;
            element.Init();
            element.UpdateImage();
            if(isFirst)
            {
                element.OnIconSkinClick();
                isFirst = false;
            }

            // Turns the arrows on from the fifth plant onward; nothing here turns them off again.
            if(++itemsCount > 4)
            {
                arrows.SetActive(true);
            }
        }
    }

    public void RefreshUIPlantElementIcon(PlantElement plant)
    {
        var plantElem = (UIPlantElement)GetByOrigin(plant);
        plantElem.UpdateImage();
    }

    public void MoveSkinsLeft()
    {
        // Example: 0.1 − 0.3 = −0.2, which is clamped to 0, the left edge.
        scrollRect.horizontalNormalizedPosition = Mathf.Clamp(scrollRect.horizontalNormalizedPosition -= _horNormPosStep, 0f, 1f);
    }

    public void MoveSkinsRight()
    {
        scrollRect.horizontalNormalizedPosition = Mathf.Clamp(scrollRect.horizontalNormalizedPosition += _horNormPosStep, 0f, 1f);
    }
}
