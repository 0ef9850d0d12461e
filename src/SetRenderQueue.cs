using UnityEngine;

// Set render queue. This can only be set on scene objects, rendered objects and prefabs

[RequireComponent(typeof(Renderer))]
[AddComponentMenu("Effects/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
	public int queue = 1;
	public int[] queues;


	protected void Start()
	{
		// With no renderer, no material, or a null queues array, nothing is applied, not even
		// queue.
		if (!GetComponent<Renderer>() || !GetComponent<Renderer>().sharedMaterial || queues == null)
		{ return;	}

		GetComponent<Renderer>().sharedMaterial.renderQueue = queue;

		// Updates only as many materials as both arrays cover, and the rest keep their queue.
		for(int i = 0; i < queues.Length && i < GetComponent<Renderer>().sharedMaterials.Length; i ++)
			GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
	}
}
