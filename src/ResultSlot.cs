/*
 * References to one result row's title, amount, record text and icon.
 */
using UnityEngine;

public class ResultSlot : MonoBehaviour {
    public GameObject TextTitle;
    public GameObject TextAmount;
    public GameObject TextNewRecord;
    public GameObject NewIcon;
}
