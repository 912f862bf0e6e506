/*
 * Component whose Start and Update methods contain no statements, so it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class DistanceCheck : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
