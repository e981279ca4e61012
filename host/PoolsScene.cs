using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// What the world throws at the rider: the pools of PoolingHandler with their prefabs and its
	// loading display, and the effects of FXCaster.
	public static class PoolsScene {
		// One placeholder effect for each Utils.FxName, in its order.
		public static void BuildEffects() {
			FXCaster fx = GameScene.Handler<FXCaster>("FXCaster");
			foreach (Utils.FxName name in Enum.GetValues(typeof(Utils.FxName))) {
				fx.fxObjects.Add(EngineHost.Prefab(() => {
					GameObject effect = B.Obj(name.ToString());
					effect.AddComponent<ParticleSystem>();
					return effect;
				}));
			}
		}

		public static void BuildLoading(GameObject hud) {
			PoolingHandler pools = B.Obj("PoolingHandler", GameScene.SystemStuff).AddComponent<PoolingHandler>();
			GameObject loading = B.Obj("pnlLoadingObjects", hud);
			pools.sliderLoadingObjects = B.Widget("sliderLoadingObjects", loading, false).GetComponent<UISlider>();
			pools.lblLoadingText = B.Label("lblLoadingText", loading);
			pools.lblPercentComplete = B.Label("lblPercentComplete", loading);
			foreach (System.Reflection.FieldInfo f in typeof(PoolingHandler).GetFields()) {
				string name = f.Name.Substring(2);
				if (f.FieldType == typeof(GameObject)) f.SetValue(pools, EngineHost.Prefab(() => B.Obj(name)));
			}
		}
	}
}
