/*
 * Builds the social screen under the given canvas and stores each created child in a
 * SocialConnector field, so the connector starts with its buttons, name label, flag image and flag
 * sprites already set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>The social screen's connector: the visited pet's name, like, flag, next, sound and room buttons.</summary>
static class Social
{
    public static void Build(Transform canvas)
    {
        var social = Screen<SocialConnector>("SocialScreen", canvas);
        social.closeButton = Ui<Button>("SocialClose", social.transform);
        social.nameOfPet = Label("VisitedName", social.transform);
        social.likeButton = Make("Like", social.transform, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        Label("Likes", social.likeButton.transform);
        social.nextSocialButton = Ui<Button>("NextPet", social.transform);
        social.soundButton = Ui<Button>("SocialSound", social.transform);
        // The names icon_on and icon_off matter because the sound icon is switched by finding
        // children with these names, as MainMenu.InitSoundButton does.
        Ui<Image>("icon_on", social.soundButton.transform);
        Ui<Image>("icon_off", social.soundButton.transform);
        social.goToKichen = Ui<Button>("VisitKitchen", social.transform);
        social.gotToBathroom = Ui<Button>("VisitBathroom", social.transform);
        social.gotoPlayroom = Ui<Button>("VisitPlayroom", social.transform);
        social.flag = Ui<Image>("Flag", social.transform);
        social.flags = new List<Sprite> { Sprite("flag_en"), Sprite("flag_de"), Sprite("flag_fr"), Sprite("flag_es") };
    }
}
