// Stand-in for the app store's in-app purchase service: nothing is bought here. Buy answers
// unpaid (BuyFaild to "Game"); only a test's own call to SetPaid(true) makes it answer paid
// (BuySuccess with the product's payId).
using UnityEngine;

public class Store : MonoBehaviour
{
    static bool paid;

    public static void SetPaid(bool isPaid)
    {
        paid = isPaid;
    }

    public void Buy(int payId)
    {
        if (paid)
            GameObject.Find("Game").SendMessage("BuySuccess", payId);
        else
            GameObject.Find("Game").SendMessage("BuyFaild");
    }
}
