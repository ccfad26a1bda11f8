/*
 * Button on a reward box; Awake fetches its Button, and Start makes each click pass coins and
 * index to RewardInterface.instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBox : MonoBehaviour
{
    public Button BoxButton;

    [SerializeField]
    public int coins;
    public int index;
    void Awake()
    {
        BoxButton = GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {
        BoxButton.onClick.AddListener(() =>
        {
            RewardInterface.instance.RewardBoxOpened(coins, index);
        });
    }
}
