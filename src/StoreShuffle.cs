/*
 * Lays out the store's pack slots from a comma-separated order string held in
 * RALVENIXGameConstants. Start publishes the instance, lifts every stored slot position by 50,
 * then runs Shuffle and handleNoAdText in that order. Shuffle first decides whether the special
 * offer and more-offers slots show and where otherPacks sits, then hides the eight pack slots,
 * re-enables each one named in the order while recording its index as a static position, and
 * finally moves every slot to allSlotPositions at its recorded index. If anything in that sequence
 * throws, the catch shows seven pack slots and repeats the positioning.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoreShuffle : MonoBehaviour
{
    /// <summary>
    /// Indexed by a slot's place in the order string; order entries beyond its length are ignored.
    /// </summary>
    public Vector2[] allSlotPositions;

    public RectTransform slot_buyAll, slot_valuePack, slot_superSale, slot_hotDeal, slot_steal, slot_bargain,
    slot_budget, slot_noAds, special_offer, slot_moreOffer, otherPacks;

    /// <summary>
    /// Assigned in Start, so other scripts reading it before then get null or an earlier instance.
    /// </summary>
    public static StoreShuffle instance;

    public Text[] noAdsTextArray;
    public Text[] playOfflineTextArray;

    public GameObject removeAdsText;

    void Start()
    {
        instance = this;
        tempFix();

        Shuffle();
        handleNoAdText();

    }

    void tempFix()
    {
        for (int i = 0; i < allSlotPositions.Length; i++)
        {

            // Array elements are variables, so changing .y on the Vector2 struct updates the
            // stored value; y = -100 becomes -50.
            allSlotPositions[i].y = allSlotPositions[i].y + 50f;
        }
    }


    public void handleNoAdText()
    {

        for (int i = 0; i < noAdsTextArray.Length; i++)
        {
            noAdsTextArray[i].GetComponent<TextLocalize>().key = "noads";
            noAdsTextArray[i].gameObject.SetActive(false);
            // Turning the object off and back on makes Unity call OnDisable and OnEnable on its
            // components after the key change.
            noAdsTextArray[i].gameObject.SetActive(true);
        }

        removeAdsText.SetActive(false);


    }

    /// <summary>
    /// Public, so it can be run again; tempFix is not part of it, so positions are lifted only once
    /// per Start.
    /// </summary>
    public void Shuffle()
    {


        // Offline hides both offer slots whatever the promotion settings say.
        if (!EventButtonUtility.NetworkAvailable(showPrompt: false, message: "Please connect to the network and try again.", buttonName: "OK"))
        {
            special_offer.gameObject.SetActive(false);
            slot_moreOffer.gameObject.SetActive(false);
        }
        else
        {
            if (PromotionsManager.FirebaseShowUpsellInStore == 1 && PromotionsManager.runningOffer > 0)
            {
                special_offer.gameObject.SetActive(true);
                slot_moreOffer.gameObject.SetActive(true);
            }
            else
            {
                special_offer.gameObject.SetActive(false);
                slot_moreOffer.gameObject.SetActive(false);
            }
        }

        // With the offer visible it sits at (22, -175) and otherPacks drops to -330 to make room;
        // otherwise otherPacks returns to the origin.
        if (special_offer.gameObject.activeSelf)
        {
            special_offer.anchoredPosition = new Vector2(22f, -175f);
            otherPacks.anchoredPosition = new Vector2(0f, -330f);
        }
        else
        {
            otherPacks.anchoredPosition = new Vector2(0f, 0f);
        }





        try
        {

            // slot_noAds is hidden here and no case re-enables it; slot_moreOffer keeps the
            // visibility chosen above.
            slot_buyAll.gameObject.SetActive(false);
            slot_valuePack.gameObject.SetActive(false);
            slot_superSale.gameObject.SetActive(false);
            slot_hotDeal.gameObject.SetActive(false);
            slot_steal.gameObject.SetActive(false);
            slot_bargain.gameObject.SetActive(false);
            slot_budget.gameObject.SetActive(false);
            slot_noAds.gameObject.SetActive(false);



            string storeOrder = RALVENIXGameConstants.StoreOrderData;
            Debug.Log("GameDatas.instance.StoreOrder ::::::::" + storeOrder);
            // For "store_hotdeal,store_buyall" hot deal gets position 0 and buy all position 1; a
            // null StoreOrderData throws here and goes to the catch.
            string[] strArray = storeOrder.Split(',');

            if (strArray.Length > 0)
            {
                for (int i = 0; i < strArray.Length && i < allSlotPositions.Length; i++)
                {
                    // Matching is exact and case-sensitive, so an entry with spaces such as "
                    // store_steal" falls to default and that slot stays hidden.
                    switch (strArray[i])
                    {
                        case "store_buyall":
                            RALVENIXGameConstants.store_buyallPosition = i;
                            slot_buyAll.gameObject.SetActive(true);
                            break;
                        case "store_valuepack":
                            RALVENIXGameConstants.store_valuepackPosition = i;
                            slot_valuePack.gameObject.SetActive(true);
                            break;
                        case "store_supersale":
                            RALVENIXGameConstants.store_supersalePosition = i;
                            slot_superSale.gameObject.SetActive(true);
                            break;
                        case "store_hotdeal":
                            RALVENIXGameConstants.store_hotdealPosition = i;
                            slot_hotDeal.gameObject.SetActive(true);
                            break;
                        case "store_steal":
                            RALVENIXGameConstants.store_stealPosition = i;
                            slot_steal.gameObject.SetActive(true);
                            break;
                        case "store_bargain":
                            RALVENIXGameConstants.store_bargainPosition = i;
                            slot_bargain.gameObject.SetActive(true);
                            break;
                        case "store_budget":
                            RALVENIXGameConstants.store_budgetPosition = i;
                            slot_budget.gameObject.SetActive(true);
                            break;
                        // These two cases record a position only; their visibility was decided
                        // earlier in this method.
                        case "store_noads":
                            RALVENIXGameConstants.store_noadsPosition = i;
                            break;
                        case "store_moreoffers":
                            RALVENIXGameConstants.store_moreOfferPosition = i;
                            break;

                        default:

                            break;
                    }
                }
            }
            // Slots missing from the order keep whatever static index they last had, and an index
            // past allSlotPositions throws into the catch.
            slot_buyAll.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_buyallPosition];
            slot_valuePack.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_valuepackPosition];
            slot_superSale.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_supersalePosition];
            slot_hotDeal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_hotdealPosition];
            slot_steal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_stealPosition];
            slot_bargain.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_bargainPosition];
            slot_budget.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_budgetPosition];
            slot_noAds.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_noadsPosition];
            slot_moreOffer.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_moreOfferPosition];

        }
        catch
        {
            slot_buyAll.gameObject.SetActive(true);
            slot_valuePack.gameObject.SetActive(true);
            slot_superSale.gameObject.SetActive(true);
            slot_hotDeal.gameObject.SetActive(true);
            slot_steal.gameObject.SetActive(true);
            slot_bargain.gameObject.SetActive(true);
            slot_budget.gameObject.SetActive(true);


            // These lines use the same indices, so an out-of-range one throws again and the
            // exception leaves Shuffle.
            slot_buyAll.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_buyallPosition];
            slot_valuePack.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_valuepackPosition];
            slot_superSale.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_supersalePosition];
            slot_hotDeal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_hotdealPosition];
            slot_steal.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_stealPosition];
            slot_bargain.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_bargainPosition];
            slot_budget.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_budgetPosition];
            slot_noAds.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_noadsPosition];
            slot_moreOffer.anchoredPosition = allSlotPositions[RALVENIXGameConstants.store_moreOfferPosition];


        }
    }

    /// <summary>
    /// Empty per-frame callback; layout happens only in Start or when Shuffle is called again.
    /// </summary>
    void Update()
    {

    }
}
