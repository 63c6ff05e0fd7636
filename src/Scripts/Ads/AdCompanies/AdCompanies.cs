/*
 * Holds the Admob and Revmob ad components, which the scene places beside AdManager.
 */
using UnityEngine;

public class AdCompanies : MonoBehaviour
{
	public AdCompany_Admob admob;
	public AdCompany_Revmob revmob;
}
