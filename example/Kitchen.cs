using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The kitchen's menu prefab and its parts: a food button per food type, each with its counter, ad icon and food.</summary>
static class Kitchen
{
    public static GameObject MenuPrefab()
    {
        var menu = Prefab("KitchenMenu", typeof(RectTransform), typeof(KitchenMenu)).GetComponent<KitchenMenu>();
        menu.foodSpawnButtons = new FoodButton[3];
        menu.foodGameobjects = new GameObject[3];
        menu.textFoodValues = new Text[3];
        menu.foodAdsImage = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            var button = Ui<FoodButton>("Food" + i, menu.transform);
            button.foodType = (ConsumableType)i;
            menu.foodSpawnButtons[i] = button;
            menu.textFoodValues[i] = Label("Food" + i + "Count", button.transform);
            menu.foodAdsImage[i] = Ui<Image>("Food" + i + "Ad", button.transform);
            menu.foodAdsImage[i].sprite = Sprite("ad_icon");
            menu.foodGameobjects[i] = Food("Meal" + i);
        }
        return menu.gameObject;
    }

    /// <summary>A food: its collider, two parts eaten one after the other, and crumbs.</summary>
    static GameObject Food(string name)
    {
        var food = Prefab(name, typeof(FoodObject), typeof(BoxCollider));
        food.GetComponent<BoxCollider>().size = new Vector3(0.15f, 0.15f, 0.15f);
        var foodObject = food.GetComponent<FoodObject>();
        foodObject.foodParts = new[] { Make("Part0", food.transform, typeof(MeshRenderer)), Make("Part1", food.transform, typeof(MeshRenderer)) };
        foodObject.FoodParticles = Add<ParticleSystem>("Crumbs", food.transform);
        foodObject.disapearTimes = new[] { 0.5f, 0.5f };
        return food;
    }
}
