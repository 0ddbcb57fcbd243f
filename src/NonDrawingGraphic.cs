/*
 * A Graphic that emits no geometry and never schedules material or vertex rebuilds, so a UI
 * element can take pointer input without drawing anything.
 */
using UnityEngine;
using UnityEngine.UI;

public class NonDrawingGraphic : Graphic {
	public override void SetMaterialDirty() { 
		if (this)
			return;
	}
	public override void SetVerticesDirty() { 
		if (this)
			return;
	}
	protected override void OnPopulateMesh(VertexHelper vh) {
		vh.Clear();
	}
}
