using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The bathroom's menu prefab and its parts: the soap button with its counter and ad icon, the water button, the two tools.</summary>
static class Bathroom
{
    public static GameObject MenuPrefab()
    {
        var menu = Prefab("BathroomMenu", typeof(RectTransform), typeof(BathroomMenu)).GetComponent<BathroomMenu>();
        menu.soapButton = Ui<DownButton>("Soap", menu.transform);
        menu.textSoapValue = Label("SoapCount", menu.soapButton.transform);
        menu.soapAdsImage = Ui<Image>("SoapAd", menu.soapButton.transform);
        menu.soapAdsImage.sprite = Sprite("ad_icon");
        menu.waterButton = Ui<DownButton>("Water", menu.transform);
        menu.soapPrefab = Tool("SoapTool");
        menu.waterPrefab = Tool("WaterTool");
        return menu.gameObject;
    }

    /// <summary>A washing tool: its particles under an fx child, and the foam it leaves on the pet.</summary>
    static GameObject Tool(string name)
    {
        var soap = Prefab(name, typeof(SoapObject)).GetComponent<SoapObject>();
        soap.fxParent = Make("Fx", soap.transform, typeof(ParticleSystem));
        soap.washParticle = Prefab("Foam", typeof(SpriteRenderer));
        soap.washParticle.GetComponent<SpriteRenderer>().sprite = Sprite("foam");
        return soap.gameObject;
    }
}
