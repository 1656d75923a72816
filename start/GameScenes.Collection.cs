using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	/// <summary>
	/// The card collection and the reveal screens: the room and card prefabs, the detail panel, the reveal
	/// card prefab the reveal screens deal, and an avatar prefab for each character.
	/// </summary>
	public static partial class GameScenes
	{
		static GameObject GScreen(ScenesManager.GScenes which) => ScenesManager.Instance.GUIScenes[(int)which];

		static partial void BuildCollectionContent()
		{
			BuildAvatars();
			GameObject collection = GScreen(ScenesManager.GScenes.cardCollection);
			GameObject room = Add("cardSet", prefabs, typeof(RectTransform), typeof(CardSet));
			CardSet set = room.Get<CardSet>();
			set.cards = new CollectorsCard[4];
			for (int i = 0; i < 4; i++) set.cards[i] = Card("card " + i, room.transform, typeof(CollectorsCard)).Get<CollectorsCard>();
			set.buyButton = Add("buyButton", room.transform, typeof(Button), typeof(CardSetBuyButton));
			set.buyButton.Get<CardSetBuyButton>().rootGo = set.buyButton;
			set.buyButton.Get<CardSetBuyButton>().pricing = Add("pricing", set.buyButton.transform, typeof(TextMeshProUGUI)).Get<TextMeshProUGUI>();
			SceneFill.Fill(set, room.transform);
			// A room is a kinematic body with a box the size of the room, which the trigger at the view's middle meets.
			room.AddComponent<Rigidbody>().isKinematic = true;
			room.AddComponent<BoxCollider>().size = new Vector3(1000, 480, 1000);

			// The rooms scroll in a ScrollRect; PlaceCardSets is its content, one room per class, top to bottom.
			GameObject scroll = Add("ScrollView", collection.transform, typeof(RectTransform), typeof(ScrollRect), typeof(RectTransScaler));
			PlaceCardSets place = collection.GetComponentInChildren<PlaceCardSets>();
			place.gameObject.AddComponent<RectTransform>();
			place.transform.SetParent(scroll.transform, false);
			place.cardSetPrefab = set;
			place.showOrder = Enum.GetNames(typeof(MaterialProvider.AVATARGROUPS));
			scroll.Get<RectTransScaler>().myScrollRect = scroll.Get<ScrollRect>();
			scroll.Get<RectTransScaler>().scrollPanel = (RectTransform)place.transform;
			// The trigger tagged "Finish" across the middle of the view (1080 high, the content hanging from its top):
			// the room that meets it shows a comment bubble (CardSet.OnTriggerEnter).
			GameObject middle = Add("middle", scroll.transform, typeof(BoxCollider));
			middle.tag = "Finish";
			middle.transform.localPosition = new Vector3(0, -540, 0);
			middle.Get<BoxCollider>().isTrigger = true;
			middle.Get<BoxCollider>().size = new Vector3(1000, 100, 1000);
			scroll.Get<RectTransScaler>().myCollider = middle;

			GuiCardCollection gui = collection.Get<GuiCardCollection>();
			CardDetailMain detail = Child(gui, "detailPanel", typeof(CardDetailMain)).Get<CardDetailMain>();
			detail.cardPanel = Add("cardPanel", detail.transform).transform;
			detail.cardPanelAttach = Add("cardPanelAttach", detail.cardPanel).transform;
			detail.infoPanel = Add("infoPanel", detail.transform, typeof(CardDetail_Info)).transform;
			detail.localXOffset = 100;
			PoolHelper.Instance.detailCard = Card("detailCard", prefabs, typeof(CollectorsCardDetail)).transform;

			// One reveal card prefab for every reveal screen: the screens set its type; RevealCard sits on the root's first child.
			GameObject reveal = Add("revealCard", prefabs);
			Card("RevealCard", reveal.transform, typeof(RevealCard), typeof(RevealControl));
			GUISingleRevealScene single = GScreen(ScenesManager.GScenes.singleReveal).Get<GUISingleRevealScene>();
			single.revealCardPrefab = single.revealFirstCardPrefab = reveal;
			single.attachTo = Add("cards", Attaches(single.transform, "Attach", 3)).transform;
			GUIRevealSceneNoDouble noDouble = GScreen(ScenesManager.GScenes.noDoublesReveal).Get<GUIRevealSceneNoDouble>();
			noDouble.revealCardPrefab = reveal;
			noDouble.attachTo = Add("cards", Attaches(noDouble.transform, "Attach", 2)).transform;
			GUIRevealFullSet fullSet = GScreen(ScenesManager.GScenes.fullSetReveal).Get<GUIRevealFullSet>();
			fullSet.revealCardPrefab = reveal;
			fullSet.cardSet = Attaches(Add("cardSet", fullSet.transform).transform, "attach", 4).gameObject;

			GameObject dbl = Add("RandomDouble", GScreen(ScenesManager.GScenes.doublesSelection).transform, typeof(RandomDouble));
			dbl.Get<RandomDouble>().cardAvatar = Add("cardAvatar", dbl.transform, typeof(CardAvatar)).Get<CardAvatar>();
		}

		/// <summary>A row of card places named prefix1..n under parent, where the reveal screens find them.</summary>
		static Transform Attaches(Transform parent, string prefix, int n)
		{
			for (int i = 1; i <= n; i++) Add(prefix + i, parent).transform.localPosition = new Vector3((i - (n + 1) / 2f) * 300, 0, 0);
			return parent;
		}

		/// <summary>A card: its avatar holder, copies corner, coloured card image and the texts and buttons its class fills.</summary>
		static GameObject Card(string name, Transform parent, params Type[] types)
		{
			GameObject go = Add(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
			CollectorsCard c = go.Get<CollectorsCard>();
			c.cardAvatar = Add("cardAvatar", go.transform, typeof(CardAvatar)).Get<CardAvatar>();
			c.corner = Add("corner", go.transform);
			c.cornerImage = Add("cardCorner", c.corner.transform, typeof(Image)).Get<Image>();
			c.cardImage = Add("cardImage", go.transform, typeof(Image), typeof(ReceiveGUIImageColor)).Get<Image>();
			SceneFill.Fill(c, go.transform);
			return go;
		}

		/// <summary>
		/// An avatar prefab for each character of each class (MaterialProvider.AVATARGROUPLIST), with a palette
		/// texture, so CardAvatar gives it the card materials: coloured when owned, greyscale when not.
		/// </summary>
		static void BuildAvatars()
		{
			MaterialProvider mp = MaterialProvider.Instance;
			Material Mat(string name) => new Material((Shader)null) { name = name, mainTexture = new Texture { name = name.Contains("Atlas") ? "Atlas" : "Palette" } };
			mp.cardMatAtlas = Mat("cardMatAtlas");
			mp.cardMatAtlasBlack = Mat("cardMatAtlasBlack");
			mp.cardMatAtlasGreyscale = Mat("cardMatAtlasGreyscale");
			mp.cardMatPalette = Mat("cardMatPalette");
			mp.cardMatPaletteBlack = Mat("cardMatPaletteBlack");
			mp.cardMatPaletteGreyscale = Mat("cardMatPaletteGreyscale");
			foreach (CharacterClassDataSet c in CharacterClassData.characterClasses)
			{
				List<GameObject> group = MaterialProvider.AVATARGROUPLIST[c.classId];
				group.Clear();
				for (int ch = 0; ch < c.NumOfCharacterInClass; ch++)
				{
					GameObject avatar = Add(c.className + " " + ch, prefabs, typeof(MeshRenderer));
					avatar.Get<MeshRenderer>().material = Mat("avatar");
					group.Add(avatar);
				}
			}
		}

		/// <summary>What the collection and reveal screens show: the detail card, or the cards on a reveal screen; the collection's comment bubble.</summary>
		static IEnumerable<string> CollectionState(ScenesManager.GScenes screen)
		{
			// The collection screen is still off at the start of the move to it.
			if (screen == ScenesManager.GScenes.cardCollection && GuiCardCollection.Instance == null) yield break;
			if (screen == ScenesManager.GScenes.cardCollection && PlaceCardSets.cardSetList != null)
				yield return "rooms: " + PlaceCardSets.cardSetList.Count + "   cards owned: " + CharacterClassData.Instance.totalUniqueCharacters + " of " + CharacterClassData.Instance.totalPossibleCharacters;
			if (screen > ScenesManager.GScenes.fullSetReveal) yield break;
			GameObject shown = screen == ScenesManager.GScenes.cardCollection ? GuiCardCollection.Instance.detailPanel : GScreen(screen);
			foreach (CollectorsCard c in shown.GetComponentsInChildren<CollectorsCard>())
				yield return "card " + CharacterClassData.characterClasses[c.avt[0]].className + " " + CharacterClassData.characterClasses[c.avt[0]].cardCharList[c.avt[1]] + ": "
					+ (c is RevealCard r && !r.wasRevealed ? "face down" : CharacterClassData.characterClasses[c.avt[0]].currentAvailability[c.avt[1]] > 0 ? "owned" : "locked")
					+ (c.buyButtonCoins.gameObject.activeSelf ? ", buy for " + CoinBank.Instance.IndividualCardCoinPrice(c.avt[0]) + " coins" : "");
			RandomDouble d = GScreen(screen).GetComponentInChildren<RandomDouble>();
			if (d != null) yield return "double: " + d.myClassName.text + " " + d.myCardChar.text;
			if (screen == ScenesManager.GScenes.cardCollection && GuiCardCollection.Instance.collectionBubble.activeInHierarchy)
				yield return "bubble in the " + CharacterClassData.characterClasses[GuiCardCollection.Instance.collectionBubble.GetComponentInParent<CardSet>().characterClass].className + " room: " + GuiCardCollection.Instance.collectionBubbleText.text;
		}
	}
}
