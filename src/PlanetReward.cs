/*
 * A collectible reward that stays hidden until shown and then scales up with DOTween. When picked
 * up, it hands over its amount once, zeroes it, and shrinks away before it deactivates.
 */
using UnityEngine;
using DG.Tweening;

public class PlanetReward : MonoBehaviour
{
    public int reward;

    public int PickUpReward()
    {
        // Zeroing first makes any later pickup return 0.
        if (reward > 0)
        {
            int r = reward;
            reward = 0;
            var tween = gameObject.transform.DOScale(Vector3.zero, 0.3f);

            tween.onComplete = () =>
            {
                gameObject.SetActive(false);
            };
            return r;
        }
        return 0;
    }

    public void ShowReward()
    {
        gameObject.SetActive(true);
        gameObject.transform.DOScale(Vector3.one * 35, 0.5f);
    }

    public void ResetReward(int reward)
    {
        this.reward = reward;
        gameObject.SetActive(false);
    }
}
