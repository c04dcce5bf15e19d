/*
 * Holds five integer values per card, compared by index between cards.
 */
using UnityEngine;

public class ZooInformation : MonoBehaviour {

	public int[] zooInformation = new int[5];
}
