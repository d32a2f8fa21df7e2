/*
 * Visual for a map item unit. Start collects the renderers under the object so setAlpha can fade
 * them. The ani object is hidden for invisibility and shown again when the item explodes or is
 * returned to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemUI : UnitUI
{
	public Animator ani;
	public bool preRemove = true;
	public List<Renderer> lstRender = new List<Renderer>();
	void Start () {
		getAllRender (this.transform);
	}

	public override void setInvisible(bool invisible)
	{
		if (invisible)
			this.ani.gameObject.SetActive (false);
		else
			this.ani.gameObject.SetActive (true);
	}
	/// <summary>
	/// Walks the hierarchy depth first, recursing only into children that have children of their
	/// own.
	/// </summary>
	public void getAllRender(Transform trans){
		Renderer render = trans.GetComponent<Renderer> ();
		if (render != null) {
			lstRender.Add (render);
		}
		for (int i = 0; i < trans.childCount; i++) {
			if(trans.GetChild(i).childCount > 0)
				getAllRender (trans.GetChild (i));
			Renderer childRender = trans.GetChild(i).GetComponent<Renderer> ();
			if (childRender != null) {
				lstRender.Add (childRender);
			}
		}
	}
	public override void setAlpha(float alpha)
	{
		base.setAlpha(alpha);
		for (int i = 0; i < lstRender.Count; i++) {
			if(lstRender[i] is SpriteRenderer){
				SpriteRenderer spr = (SpriteRenderer)lstRender[i];
				// RGB is reset to white, so the fade replaces any sprite tint.
				spr.color = new Color(1f, 1f, 1f,alpha);
			}
		}
	}

	public override void explosive()
	{
		// mExplosive makes this run only once per item.
		if(!mExplosive)
		{
			mExplosive = true;
			this.gameObject.SetActive (false);
			this.ani.gameObject.SetActive (true);
		}
	}

	public override void poolObject()
	{
		base.poolObject();
		this.ani.gameObject.SetActive (true);
	}
}
