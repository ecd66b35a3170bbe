/*
 * Pairs one weight with one ocular; Door096Weight swaps the weight reference when weights exchange
 * cells.
 */
using UnityEngine;

public class Door096Cell : MonoBehaviour 
{
	public Door096Weight weight;
	public Door096Ocular ocular;
}
