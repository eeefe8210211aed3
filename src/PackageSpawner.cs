/*
 * Manages a single gift box object that is kept under the spawner and created on first use.
 * CheckPackage shows the box at the spawner when playerData.hasPackage is set and hides it
 * otherwise; MakeItFallFromTheSky drops it from above. AnimateOpen clears and saves the flag, then
 * a coroutine plays the opening and grants a random consumable. The coroutine then knocks the box
 * away, and the static isAnimating flag is cleared when DestroyMe's callback runs.
 */
using Common.Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PackageSpawner : MonoBehaviour
{
    public GameObject packageToSpawn;
    public GameObject packageInstance;

    /// <summary>
    /// Static, so one flag is shared by all spawners; it is true from AnimateOpen until the
    /// DestroyMe callback runs.
    /// </summary>
    public static bool isAnimating;

    public void CheckPackage()
    {

        if (DataManager.Instance.playerData.hasPackage)
        {
            if (!packageInstance.IsActive())
            {
                if (packageInstance == null)
                {
                    SpawnPackage();
                }
                packageInstance.SetActive(true);
                packageInstance.transform.position = transform.position;
                packageInstance.GetComponent<Rigidbody>().useGravity = true;
            }
        }
        else
        {
            if (packageInstance != null)
            {
                packageInstance.SetActive(false);
            }
        }
    }

    private void SpawnPackage()
    {
        packageInstance = Instantiate(packageToSpawn);
        packageInstance.name = "GiftBox";
        packageInstance.GetComponent<Rigidbody>().useGravity = true;
        packageInstance.transform.SetParent(transform, true);
        packageInstance.transform.position = transform.position;
        // Left inactive; both callers activate it right after.
        packageInstance.SetActive(false);
    }

    public void MakeItFallFromTheSky()
    {
        if (packageInstance == null)
        {
            SpawnPackage();
        }
        packageInstance.SetActive(true);
        // Placed seven units above the spawner with gravity on, so it falls toward the spawner's
        // spot.
        packageInstance.transform.position = transform.position + Vector3.up * 7;
        packageInstance.GetComponent<Rigidbody>().useGravity = true;
    }

    public void AnimateOpen()
    {
        // The flag is cleared and saved before the animation starts, so a later CheckPackage hides
        // the box instead of showing it again.
        DataManager.Instance.playerData.hasPackage = false;
        DataManager.Instance.playerData.SaveToPlayerPrefs();

        isAnimating = true;
        StartCoroutine(openPackage());
    }
    IEnumerator openPackage()
    {
        packageInstance.GetComponent<Animator>().SetBool("opened", true);
        MainMenu.currentPet.GetComponent<Animator>().SetTrigger("Happy");
        Manager.Get<SoundsManager>().PlaySound(AudioClipsList.instance.GetSound("gift_open_mono"));

        ConsumableType cons = DataManager.Instance.getRandomConsumable();
        DataManager.Instance.playerData.AddConsumable(cons, 1);
        MainMenu.Instance.OnConsumableGot(cons, 1);

        yield return new WaitForSeconds(1.5f);
        packageInstance.GetComponent<Animator>().SetBool("opened", false);
        yield return new WaitForSeconds(1);
        // Before RotateVectorToCamer the force is (1, 1.3, 0.5) × 700 = (700, 910, 350), applied
        // at world point (1, 1, 1).
        packageInstance.GetComponent<Rigidbody>().AddForceAtPosition(RoomManager.instance.RotateVectorToCamer(new Vector3(1, 1.3f, 0.5f) * 700), new Vector3(1, 1, 1));
        packageInstance.AddComponent<DestroyMe>().Init(2, () =>
        {
            isAnimating = false;
        });
    }
}
