using System;
using UnityEngine;

[System.Serializable]
public class DEMO_Camera_Follow_Script : MonoBehaviour
{
	public Transform ZoomTarget;
	public Transform Target;
	public float Speed;
	public Transform LookAt;
	public LayerMask Layers;
	public float Distance;
	private Vector3 StartPoint;
	public GameObject PlayerMat;
	public virtual void  Start ()
	{
		StartPoint = transform.localPosition;
	}
	public virtual void  Update ()
	{
		//diagonal from start point to object
		Vector3 P = this.transform.position - ZoomTarget.position;
		RaycastHit Hit = new RaycastHit ();
		//if the objects distance is farther than the Distance of the raycast
		if (Physics.Raycast (ZoomTarget.position, P, out Hit, Distance, Layers)) {
			//if the object hits something
			if (Hit.transform != null) {
				// Reading renderer.materials gives per-renderer instances, which is why the names
				// below carry the " (Instance)" suffix.
				Material[] hitMaterials = PlayerMat.renderer.materials;
				for (int i = 0, count = hitMaterials.Length; i < count; i++) {
					// Only these three named materials are faded to 20% alpha while the view is
					// blocked.
					if ((hitMaterials [i].name == "Jeremy_Sheeth (Instance)") || (hitMaterials [i].name == "Jeremy_Sheeth_1 (Instance)") || (hitMaterials [i].name == "Jeremy_Sheeth_2 (Instance)")) {
						Color faded = hitMaterials [i].color;
						faded.a = 0.2f;
						hitMaterials [i].color = faded;
					}
				}
				//reposition the camera to the point and then offset it slightly back away
				Vector3 Offset = P * 0.1f;
				transform.position = Hit.point - Offset;
			}
		} else {
			//returns the object to its proper starting position relative to its parent
			transform.localPosition = StartPoint;
			Material[] materials = PlayerMat.renderer.materials;
			for (int j = 0, total = materials.Length; j < total; j++) {
				if ((materials [j].name == "Jeremy_Sheeth (Instance)") || (materials [j].name == "Jeremy_Sheeth_1 (Instance)") || (materials [j].name == "Jeremy_Sheeth_2 (Instance)")) {
					Color restored = materials [j].color;
					restored.a = 1;
					materials [j].color = restored;
				}
			}
		}
		// Runs on both paths, so the camera faces LookAt after every move.
		transform.LookAt (LookAt);
	}
}
