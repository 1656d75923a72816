using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	/// <summary>
	/// The coinchinko: the board under the pachinko screen's pachinkoMachine (rows of pins, the cart over the ground,
	/// the dropper swinging over the board with the coin), its GUI on the pachinkoGui screen; the teaser prefabs of
	/// the TeaserContainer; the ticket prop and the continue-for-tickets button of the premium build.
	/// </summary>
	public static partial class GameScenes
	{
		static partial void BuildPachinkoContent()
		{
			GameObject[] screens = ScenesManager.Instance.GUIScenes;
			GUIPachinko gui = screens[(int)ScenesManager.GScenes.pachinko].Get<GUIPachinko>();
			// Away from the players' row: the plain physics would let the coin touch them.
			gui.transform.position = new Vector3(0, 0, 100);
			GameObject machine = gui.pachinkoMachine;
			machine.SetActive(false);
			machine.AddComponent<PachinkoCartMultiplier>();

			// A pin: one collider per kind it can turn into (the kind's child is on while it is that kind), a body that
			// hands the hit to PachinkoPin, and a "vis" under each kind but the cart.
			GameObject pin = Add("pin", prefabs, typeof(Rigidbody), typeof(PachinkoPin));
			pin.Get<Rigidbody>().isKinematic = true;
			PachinkoPin pp = pin.Get<PachinkoPin>();
			pp.typeRoot = Add("typeRoot", pin.transform, typeof(TextMeshPro), typeof(PinMultiplierType));
			GameObject Kind(string name)
			{
				GameObject k = Add(name, pin.transform, typeof(SphereCollider));
				k.Get<SphereCollider>().radius = 0.25f;
				if (name != "cart") Add("vis", k.transform);
				return k;
			}
			pp.coin = Kind("coin"); pp.cart = Kind("cart"); pp.cherry = Kind("cherry"); pp.superCoin = Kind("superCoin"); pp.card = Kind("card");

			// Rows 1.2 apart, pins 1 apart (every other row shifted by half): a coin falling anywhere over the board
			// touches a pin of each row.
			PachinkoController pc = gui.pachinkoController;
			pc.pachinkoElements = new PachinkoStory[5];
			for (int r = 0; r < 5; r++)
			{
				GameObject row = Add("row " + r, machine.transform, typeof(PachinkoStory));
				row.transform.localPosition = new Vector3(0, 6.5f - 1.2f * r, 0);
				pc.pachinkoElements[r] = row.Get<PachinkoStory>();
				for (int i = 0; i < 7 - r % 2; i++) Object.Instantiate(pin, row.transform).transform.localPosition = new Vector3(i - 3 + r % 2 * 0.5f, 0, 0);
			}

			// The cart: a catching trigger in the middle, over the ground that takes every other coin.
			pc.shoppingCart = Add("shoppingCart", machine.transform, typeof(Animation), typeof(PachinkoCartAnimationHandler));
			pc.shoppingCart.transform.localPosition = new Vector3(0, 0.6f, 0);
			GameObject cart = Add("cartCollider", pc.shoppingCart.transform, typeof(Rigidbody), typeof(BoxCollider));
			cart.Get<Rigidbody>().isKinematic = true;
			cart.Get<BoxCollider>().isTrigger = true;
			cart.Get<BoxCollider>().size = new Vector3(1.5f, 0.4f, 1);
			pc.shoppingCart.Get<PachinkoCartAnimationHandler>().cart = cart.Get<Rigidbody>();
			Add("groundCollider", machine.transform, typeof(BoxCollider)).Get<BoxCollider>().size = new Vector3(20, 0.4f, 1);

			// The dropper swings from side to side over the board; the coin it holds leaves with its sideways speed.
			GameObject dropper = Add("dropper", machine.transform, typeof(DOTweenAnimation));
			dropper.transform.localPosition = new Vector3(-2.5f, 8, 0);
			DOTweenAnimation swing = dropper.Get<DOTweenAnimation>();
			swing.animationType = DOTweenAnimation.AnimationType.LocalMove;
			swing.endValueV3 = new Vector3(2.5f, 8, 0);
			swing.duration = 3;
			swing.easeType = Ease.Linear;
			swing.loops = -1;
			swing.loopType = LoopType.Yoyo;
			GameObject coin = Add("coin", dropper.transform, typeof(SphereCollider), typeof(Rigidbody), typeof(PachinkoDropCoin));
			coin.tag = "coin";
			coin.Get<SphereCollider>().radius = 0.25f;
			coin.Get<PachinkoDropCoin>().rb = coin.Get<Rigidbody>();
			DropPachinkoCoin drop = dropper.AddComponent<DropPachinkoCoin>();
			drop.coinRB = coin.Get<Rigidbody>();
			drop.pachinkoScene = machine;
			Add("bubble", machine.transform, typeof(TextMeshPro), typeof(PachinkoBubbleText)).transform.localPosition = new Vector3(-4, 8, 0);
			machine.SetActive(true);

			Transform pg = screens[(int)ScenesManager.GScenes.pachinkoGui].transform;
			gui.multiplierText = Add("multiplier", pg, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>();
			Add("coinCounter", pg, typeof(TextMeshProUGUI), typeof(DOTweenAnimation), typeof(PachinkoCoinCounter));
			gui.resultPanel = Add("resultPanel", pg);
			Add("multi", gui.resultPanel.transform, typeof(TextMeshProUGUI), typeof(PachinkoResultMulti));
			gui.buyPanel = Add("buyPanel", pg);
			gui.cartSlowingHint = Add("cartSlowingHint", pg);

			BuildTeasers();

			// The ticket prop of the pools (premium: ticket waves and the rare ticket coin wave spawn it).
			PoolHelper ph = PoolHelper.Instance;
			Object.Destroy(ph.propsGameObjects[(int)PoolHelper.Prop.ticket]);
			GameObject ticket = Add("prop ticket", prefabs, typeof(Rigidbody), typeof(BoxCollider), typeof(Tickets));
			ticket.Get<BoxCollider>().isTrigger = true;
			ticket.Get<BoxCollider>().size = new Vector3(1, 2, 1);
			ticket.Get<Tickets>().myPropType = PoolHelper.Prop.ticket;
			ticket.Get<Tickets>().collectOncePerSpawn = true;
			ticket.Get<Tickets>().particles = Add("particles", ticket.transform, typeof(ParticleSystem)).Get<ParticleSystem>();
			ph.propsGameObjects[(int)PoolHelper.Prop.ticket] = ticket;

			// The continue panel's button that pays the continue with tickets (shown instead of the video in premium).
			GUIContinueDone cont = screens[(int)ScenesManager.GScenes.gameGui].Get<GUIGame>().continuePanel;
			GameObject pay = Add("continueTickets", cont.transform, typeof(Button), typeof(TextMeshProUGUI));
			pay.SetActive(false);
			pay.AddComponent<GUIButtonTicketsContinue>().tm = pay.Get<TextMeshProUGUI>();
			cont.continueTickets = pay.Get<Button>();
		}

		/// <summary>A prefab for each of the TeaserContainer's cards: the Teaser (or its cooldown kind) and its texts.</summary>
		static void BuildTeasers()
		{
			var labels = new Dictionary<string, string> {
				{ "highScoreShareTeasetPrefab", "Share your score" }, { "characterAwardedTeaserPrefab", "A character for you" },
				{ "presentTeaserPrefab", "Your present is ready: a free coinchinko drop" }, { "presentCooldownTeaserPrefab", "Next present in" },
				{ "coinBuyTeaserPrefab", "A new character for coins" }, { "coinBuyTeaserPrefabBig", "Unlock your first character with coins" },
				{ "coinBuyCooldownTeaserPrefab", "Coins still needed for a character" }, { "videoAdTeaserPrefab", "Watch a video for a coinchinko drop" },
				{ "playAdTeaserPrefab", "Play an ad for a coinchinko drop" }, { "rateTeaserPrefab", "Rate the game" },
				{ "classAvailableTeaserPrefab", "New characters available" }, { "buyTeaserPrefabs", "Buy a character" },
				{ "missionTeaserPrefab", "Missions" }, { "doubleRunCoinsTeaserPrefab", "Double this run's coins with a video" },
				{ "doubleRunCoinsTeaserResultPrefab", "Coins doubled" }, { "twitterForCoins", "Follow us for coins" },
				{ "facebookForCoins", "Like us for coins" }, { "useTicketTeaserPrefab", "A coinchinko drop for tickets" },
				{ "useTicketCooldownTeaserPrefab", "Tickets still needed for a drop" } };
			TeaserContainer tc = Object.FindObjectOfType<TeaserContainer>();
			foreach (FieldInfo f in typeof(TeaserContainer).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => labels.ContainsKey(f.Name)))
			{
				System.Type kind = f.Name == "presentCooldownTeaserPrefab" ? typeof(PresentCooldownTeaser) : f.Name == "coinBuyCooldownTeaserPrefab" ? typeof(CoinBuyCooldownTeaser)
					: f.Name == "useTicketCooldownTeaserPrefab" ? typeof(TicketsNeededCooldownTeaser) : typeof(Teaser);
				GameObject t = Add(f.Name.Replace("Prefab", ""), prefabs, typeof(RectTransform), kind);
				Add("label", t.transform, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>().text = labels[f.Name];
				FieldInfo value = kind.GetFields().FirstOrDefault(v => v.FieldType == typeof(TextMeshProUGUI));
				if (value != null) value.SetValue(t.GetComponent(kind), Add("value", t.transform, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>());
				f.SetValue(tc, f.FieldType.IsArray ? new[] { t.Get<Teaser>() } : (object)t.Get<Teaser>());
			}
		}

		/// <summary>The board while on the coinchinko screen; the teasers offered after a run.</summary>
		static IEnumerable<string> PachinkoState(ScenesManager.GScenes screen)
		{
			GUIPachinko gui = GUIPachinko.Instance;
			if (screen == ScenesManager.GScenes.pachinko && gui != null && PachinkoController.pachinkoMode)
			{
				Transform drop = DropPachinkoCoin.Instance.transform, coin = PachinkoDropCoin.Instance.transform;
				yield return "coinchinko: " + PachinkoController.FORCEMODE + " board   cart " + (gui.pachinkoController.shoppingCart.activeSelf ? "x" + (int)PachinkoCartMultiplier.multiplier + " at x 0" : "locked")
					+ "   dropper x " + drop.localPosition.x.ToString("0.0") + (coin.parent == drop ? ", holding the coin (press DropPachinkoCoin DropCoin)" : gui.runOver ? "" : "   coin at x " + coin.localPosition.x.ToString("0.0") + " y " + coin.position.y.ToString("0.0"));
				yield return "pins: " + string.Join(" ", gui.pachinkoController.pachinkoElements.SelectMany(s => s.coins).GroupBy(p => p.pinType).Select(g => g.Count() + " " + g.Key))
					+ "   hit: " + (int)PachinkoPin.score + " coins, " + (int)PachinkoPin.powerUp + " cherries"
					+ (gui.runOver ? "   result: " + GUIPachinko.pachinkoCoinsEarned + " coins paid, \"" + GUIPachinko.bubbleText + "\" (press ScenesManager BackFromPachinko)" : "");
			}
			if (screen == ScenesManager.GScenes.pachinko && gui != null && gui.buyPanel.activeSelf)
				yield return "coinchinko: pack offer (press GUIPachinko BuyPack)";
			yield return "drops: " + (int)CoinBank.COINCHINKODROPS + "   power-ups: " + (int)CoinBank.POWERUPS + (PresentManager.isPresentReady ? "   present ready" : "   next present in " + PresentManager.RemainingWaitNextPresent());
			Teaser[] teasers = Object.FindObjectsOfType<Teaser>();
			if (teasers.Length > 0)
				yield return "teasers (press Teaser OnClick taps the first): " + string.Join(", ", teasers.Select(t => string.Join(" ", t.GetComponentsInChildren<TextMeshProUGUI>().Select(x => x.text))));
		}
	}
}
