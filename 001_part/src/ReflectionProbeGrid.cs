/*
 * Builds a centred 3D grid of reflection probes as children of this object. Each probe copies the
 * settings of the ReflectionProbe on this object, and that probe is then disabled so only the
 * copies render. GenerateGrid runs at Start and first destroys all existing children, so every
 * child of this object is treated as part of the grid. Update can pin the whole grid to another
 * transform's position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(ReflectionProbe))]
public class ReflectionProbeGrid : MonoBehaviour
{
	private ReflectionProbe refProbe;

	private Transform origin;

	public Vector3 gridSize;

	public Vector3 offset;

	private GameObject[,,] allProbes;

	public Transform constrainedTo;

	public ReflectionProbeGrid()
	{
		gridSize = new Vector3(8f, 8f, 8f);
		offset = new Vector3(0f, 0f, 0f);
	}

	public virtual void Start()
	{
		refProbe = GetComponent<ReflectionProbe>();
		refProbe.enabled = false;
		origin = GetComponent<Transform>();
		GenerateGrid();
	}

	public virtual void Update()
	{
		if (constrainedTo != null)
		{
			transform.position = constrainedTo.position;
			transform.rotation = constrainedTo.rotation;
		}
	}

	[ContextMenu("DeleteGrid")]
	public virtual void DeleteGrid()
	{
		origin = GetComponent<Transform>();
		foreach (Transform child in origin)
		{
			UnityEngine.Object.Destroy(child.gameObject);
		}
	}

	[ContextMenu("GenerateGrid")]
	public virtual void GenerateGrid()
	{
		refProbe = GetComponent<ReflectionProbe>();
		DeleteGrid();
		allProbes = new GameObject[(int)gridSize.x, (int)gridSize.y, (int)gridSize.z];
		for (int i = 0; i < gridSize.x; i++)
		{
			for (int k = 0; k < gridSize.y; k++)
			{
				for (int j = 0; j < gridSize.z; j++)
				{
					GameObject probe = new GameObject("World Probe");
					Transform probeTransform = probe.GetComponent<Transform>();
					ReflectionProbe rProbe = probe.AddComponent<ReflectionProbe>();
					probeTransform.parent = origin;
					// Probes are spaced by the template's box size, then shifted back by half the
					// grid's span and by offset. For example, gridSize.x 8 and size.x 10 give a
					// span of 70, so x runs from 0 - 35 = -35 to 70 - 35 = 35, centred on this
					// object.
					Vector3 scaledOffset = Vector3.Scale(new Vector3(i, k, j), refProbe.size);
					Vector3 totalOffset = Vector3.Scale(new Vector3(gridSize.x - 1, gridSize.y - 1, gridSize.z - 1), refProbe.size);
					probeTransform.localPosition = scaledOffset;
					probeTransform.localPosition -= totalOffset * 0.5f + offset;
					// Each new probe copies all of the listed settings from the template,
					// including size, which also sets the spacing above.
					rProbe.type = refProbe.type;
					rProbe.mode = refProbe.mode;
					rProbe.refreshMode = refProbe.refreshMode;
					rProbe.timeSlicingMode = refProbe.timeSlicingMode;
					rProbe.blendDistance = refProbe.blendDistance;
					rProbe.importance = refProbe.importance;
					rProbe.intensity = refProbe.intensity;
					rProbe.boxProjection = refProbe.boxProjection;
					rProbe.size = refProbe.size;
					rProbe.center = refProbe.center;
					rProbe.resolution = refProbe.resolution;
					rProbe.shadowDistance = refProbe.shadowDistance;
					rProbe.clearFlags = refProbe.clearFlags;
					rProbe.backgroundColor = refProbe.backgroundColor;
					rProbe.cullingMask = refProbe.cullingMask;
					rProbe.hdr = refProbe.hdr;
					rProbe.nearClipPlane = refProbe.nearClipPlane;
					rProbe.farClipPlane = refProbe.farClipPlane;
				}
			}
		}
	}
}
