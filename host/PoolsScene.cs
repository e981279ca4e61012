using System;
using UnityEngine;
using B = Host.Build;

namespace Host {
	// What the world throws at the rider: the pools of PoolingHandler with their prefabs and its
	// loading display, the effects of FXCaster, a ramp on the course, and the runner ahead of the
	// player with the dead soldier whose halberd it picks up.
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
				if (f.FieldType == typeof(GameObject)) f.SetValue(pools, EngineHost.Prefab(() => Pooled(name)));
			}
		}

		// A pool's prefab with the pickup script it stands for and the trigger that script needs, or
		// the yeti; the others (results, the white balls) stay blank.
		static GameObject Pooled(string name) {
			if (name == "YetiDude") return WorldScene.BuildYeti(name);
			GameObject go = B.Obj(name);
			if (name == "Coin") go.AddComponent<CoinPickup>();
			else if (name == "BallsBlue") Trigger(go).AddComponent<BoosterPickupSpeedBall>();
			else if (name == "BallsRed") Trigger(go).AddComponent<BoosterPickupHealthBall>();
			else if (name.StartsWith("PotionSpawn")) {
				Utils.PotionNames potion = (Utils.PotionNames)Enum.Parse(typeof(Utils.PotionNames), name.Substring("PotionSpawn".Length) + "Potion", true);
				Trigger(go).AddComponent<PickupPotion>().itemDetail = new PotionItem { pName = potion };
			} else if (Trinket(name) != Utils.COLLECTIBLEITEMNAMES.BoneSledRegen) {
				PickupTrinket pickup = Trigger(go).AddComponent<PickupTrinket>();
				pickup.trinket = Trinket(name);
				pickup.buff = Buff(pickup.trinket);
			} else if (name.EndsWith("Ramp")) {
				BoxCollider zone = go.AddComponent<BoxCollider>();
				zone.isTrigger = true;
				zone.size = new Vector3(8, 3, 12);
				go.AddComponent<RampBoost>();
				go.AddComponent<PlayerRampGravity>();
				go.AddComponent<DisableVehiclePhysicsForRamp>();
			}
			return go;
		}

		// The trinket whose pool this is (PoolingHandler.GetGoNameByTrinketName), or BoneSledRegen,
		// which has none, for the other pools.
		static Utils.COLLECTIBLEITEMNAMES Trinket(string name) {
			foreach (Utils.COLLECTIBLEITEMNAMES trinket in Enum.GetValues(typeof(Utils.COLLECTIBLEITEMNAMES))) {
				if (trinket != Utils.COLLECTIBLEITEMNAMES.BoneSledRegen && PoolingHandler.GetGoNameByTrinketName(trinket).ToString() == name.ToUpperInvariant()) return trinket;
			}
			return Utils.COLLECTIBLEITEMNAMES.BoneSledRegen;
		}

		// The buff a trinket gives, as the shop's trinket help names it.
		static Utils.BuffNames Buff(Utils.COLLECTIBLEITEMNAMES trinket) {
			switch (trinket) {
			case Utils.COLLECTIBLEITEMNAMES.ALITTLEPOT: return Utils.BuffNames.MINIGAMEBIGPOT;
			case Utils.COLLECTIBLEITEMNAMES.BEACHBALL: return Utils.BuffNames.BALLBOUNCE;
			case Utils.COLLECTIBLEITEMNAMES.SMOKYPOT: return Utils.BuffNames.SMOKEYPOT;
			case Utils.COLLECTIBLEITEMNAMES.THEDIRTYHOE: return Utils.BuffNames.POKEDIRTYHOE;
			case Utils.COLLECTIBLEITEMNAMES.THEGREENBOOK: return Utils.BuffNames.GREENBOOK;
			default: return (Utils.BuffNames)Enum.Parse(typeof(Utils.BuffNames), trinket.ToString());
			}
		}

		static GameObject Trigger(GameObject go) {
			go.AddComponent<SphereCollider>().isTrigger = true;
			return go;
		}

		// A generic ramp on the course, the runner with its weapon holder and treasure chest (coins,
		// a potion or a trinket, or nothing, as the chest's words say), and a
		// dead soldier beside the start whose halberd goes to that holder.
		public static void BuildCourse() {
			GameObject ramp = Pooled("GenericRamp");
			ramp.transform.position = new Vector3(1020, 875, 250);

			GameObject runner = B.Obj("LurkUnchained");
			runner.transform.position = new Vector3(1000, 941, 120);
			FollowInFrontOfPlayer follow = runner.AddComponent<FollowInFrontOfPlayer>();
			follow.layerMask = 1;
			follow.treasureChest = EngineHost.Prefab(() => {
				GameObject chest = Trigger(B.Obj("TreasureChest"));
				chest.AddComponent<PlaceOnGround>().offset = Vector3.up;
				chest.AddComponent<TreasureChest>();
				GameUIText text = chest.GetComponent<GameUIText>();
				text.emptyChestMessages = new[] { "The chest is empty.", "Only snow in this chest." };
				text.itemPostfixMessages = new[] { "!", " in the chest!" };
				text.foundPrefix_Money = "Found ";
				text.foundPostfix_Money = " coins in the chest!";
				text.foundPrefix_Item = "Found a ";
				return chest;
			});
			B.Obj("LurkUnchainedWeaponHolder", runner);

			GameObject soldier = B.Obj("DeadSoldier");
			soldier.transform.position = new Vector3(1050, 926, 150);
			soldier.AddComponent<Rigidbody>().drag = 1;
			soldier.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 1.8f);
			soldier.AddComponent<AddForceToDeadSoldier>();
			soldier.AddComponent<DisableRagdollAfterTime>();
			PickupHalberd pickup = soldier.AddComponent<PickupHalberd>();
			pickup.halberd = B.Obj("Halberd", soldier, false);
			pickup.head = B.Obj("Head", soldier);
			pickup.head.transform.localPosition = new Vector3(0, 0, 1);
			pickup.head.AddComponent<Rigidbody>();
			pickup.head.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			pickup.head.AddComponent<Joint>();
		}
	}
}
