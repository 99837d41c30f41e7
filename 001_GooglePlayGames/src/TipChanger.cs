/*
 * Shows one random line of the text asset. An empty file still splits into one empty line, so the
 * index is always valid.
 */
using System;
using UnityEngine;

public class TipChanger : MonoBehaviour {
	
	public UIText tip;
	public TextAsset file;
	
	void Start () {
		string[] tips = file.text.Split('\n');
		int index = UnityEngine.Random.Range(0, int.MaxValue) % tips.Length;
		tip.text = tips[index];
	}
}
