/*
 * Shortly after Start, jiggles the hand diagonally five times. Each cycle makes two quick
 * down-left and up-right moves of 0.15 units, then rests 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageOneAnimation : MonoBehaviour
{

	public GameObject hand;

	void Start()
	{

		StartCoroutine(HandRoutine());
	}

	IEnumerator HandRoutine()
	{
		yield return new WaitForSeconds(0.1f);
		for (int i = 0; i < 5; i++)
		{
			// Each target is taken from the current position, so the four moves cancel out and the
			// hand ends each cycle where it began.
			LeanTween.move(hand, new Vector2(hand.transform.position.x - 0.15f, hand.transform.position.y - 0.15f), 0.05f);
			yield return new WaitForSeconds(0.05f);
			LeanTween.move(hand, new Vector2(hand.transform.position.x + 0.15f, hand.transform.position.y + 0.15f), 0.05f);
			yield return new WaitForSeconds(0.05f);
			LeanTween.move(hand, new Vector2(hand.transform.position.x - 0.15f, hand.transform.position.y - 0.15f), 0.05f);
			yield return new WaitForSeconds(0.05f);
			LeanTween.move(hand, new Vector2(hand.transform.position.x + 0.15f, hand.transform.position.y + 0.15f), 0.05f);
			yield return new WaitForSeconds(1.5f);
		}
	}
}
