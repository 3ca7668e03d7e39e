/*
 * Runs a pick-one-of-three mystery card screen. Showing it restores the three cards to their
 * starting layout, plays a starburst, then deals the cards one at a time and only then enables
 * clicks. A click draws a random reward from a CardRewardsManager, credits it through the nested
 * MysteryCard, saves, flips the chosen card and hides the other two. A tap-to-continue control
 * appears one second later. Tapping it, or pressing back, closes the menu and goes either to the
 * shop check or to the character unlock menu, chosen by the static UnlockedCharacter flag that the
 * token draw can set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuMysteryCard : IMenu
{
    /// <summary>
    /// Groups one card's root object with every reward icon it can show and the label for its
    /// count. Being serializable lets the Cards array be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public class MysteryCard
    {
        /// <summary>
        /// Root object that carries the Show, Rotate and Hide animations. Its parent is the
        /// transform that ResetForAnimation and the centring tween move.
        /// </summary>
        public GameObject Card;
        /// <summary>
        /// The coin icons go by size: sprite 1 serves 200 through 2k, sprite 2 serves 5k, sprite 3
        /// serves 10k and sprite 4 serves 250k.
        /// </summary>
        public GameObject CoinsSprite1;
        public GameObject CoinsSprite2;
        public GameObject CoinsSprite3;
        public GameObject CoinsSprite4;
        public GameObject HelmetSprite;
        public GameObject BonusBlastSprite;
        public GameObject HelicopterSprite;
        public GameObject GemsSprite;

        public GameObject BubblesSprite;
        public GameObject EricaSprite;
        public GameObject CoreySprite;
        public GameObject BubblesBikeSprite;
        public GameObject EricaBikeSprite;
        public GameObject CoreyBikeSprite;

        /// <summary>
        /// Short "xN " count shown on the card; SetSpriteAndTextForReward picks its scale from the
        /// text length.
        /// </summary>
        public tk2dTextMesh amount;

        /// <summary>
        /// Applies one drawn reward. It leaves exactly one icon active, writes the count and the
        /// headline, and adds the reward to the matching GameData counter before copying that total
        /// into PlayerData. It then mirrors the headline to rewardBack, sizes the count label and
        /// saves. Each card button calls it once per pick.
        /// </summary>
        public void SetSpriteAndTextForReward(CardRewardsManager manager,CardRewards cardReward, tk2dTextMesh reward, tk2dTextMesh rewardBack)
        {

            // Every icon is switched off first because the same card object is reused on later
            // showings. Without this, an icon from an earlier reward would stay visible next to
            // the new one.
            CoinsSprite1.SetActive(false);
            CoinsSprite2.SetActive(false);
            CoinsSprite3.SetActive(false);
            CoinsSprite4.SetActive(false);
            HelmetSprite.SetActive(false);
            BonusBlastSprite.SetActive(false);
            HelicopterSprite.SetActive(false);
            GemsSprite.SetActive(false);
            BubblesSprite.SetActive(false);
            EricaSprite.SetActive(false);
            CoreySprite.SetActive(false);
            BubblesBikeSprite.SetActive(false);
            EricaBikeSprite.SetActive(false);
            CoreyBikeSprite.SetActive(false);

            // Each case sets one icon, the count, the headline and one credit. For example,
            // coins5k with CoinsToSpend at 1200 shows "x5k " and raises both CoinsToSpend and
            // PlayerData.Coins to 6200. A reward type with no case leaves every icon hidden and
            // the texts as they were.
            switch (cardReward.Reward)
            {
                case CardRewards.RewardType.coins250k:
                    CoinsSprite4.SetActive(true);
                    amount.text = "x250k ";
                    reward.text = "250,000 COINS!";
                    // PlayerData is assigned the GameData total rather than incremented on its
                    // own, so afterwards both hold the same value.
                    GameData.CoinsToSpend += 250000;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins10k:
                    CoinsSprite3.SetActive(true);
                    amount.text = "x10k ";
                    reward.text = "10,000 COINS!";
                    GameData.CoinsToSpend += 10000;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins5k:
                    CoinsSprite2.SetActive(true);
                    amount.text = "x5k ";
                    reward.text = "5,000 COINS!";
                    GameData.CoinsToSpend += 5000;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins2k:
                    CoinsSprite1.SetActive(true);
                    amount.text = "x2k ";
                    reward.text = "2,000 COINS!";
                    GameData.CoinsToSpend += 2000;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins1k:
                    // Coin rewards from 200 to 2k share the smallest coin icon; only the texts and
                    // the credited amount differ.
                    CoinsSprite1.SetActive(true);
                    amount.text = "x1k ";
                    reward.text = "1,000 COINS!";
                    GameData.CoinsToSpend += 1000;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins500:
                    CoinsSprite1.SetActive(true);
                    amount.text = "x500 ";
                    reward.text = "500 COINS!";
                    GameData.CoinsToSpend += 500;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins400:
                    CoinsSprite1.SetActive(true);
                    amount.text = "x400 ";
                    reward.text = "400 COINS!";
                    GameData.CoinsToSpend += 400;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins300:
                    CoinsSprite1.SetActive(true);
                    amount.text = "x300 ";
                    reward.text = "300 COINS!";
                    GameData.CoinsToSpend += 300;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.coins200:
                    CoinsSprite1.SetActive(true);
                    amount.text = "x200 ";
                    reward.text = "200 COINS!";
                    GameData.CoinsToSpend += 200;
                    PlayerData.Coins = GameData.CoinsToSpend;
                    break;
                case CardRewards.RewardType.gems5:
                    GemsSprite.SetActive(true);
                    amount.text = "x5 ";
                    reward.text = "5 GEMS!";
                    GameData.GemsToSpend += 5;
                    PlayerData.Gems = GameData.GemsToSpend;
                    break;
                case CardRewards.RewardType.gems2:
                    GemsSprite.SetActive(true);
                    amount.text = "x2 ";
                    reward.text = "2 GEMS!";
                    GameData.GemsToSpend += 2;
                    PlayerData.Gems = GameData.GemsToSpend;
                    break;
                case CardRewards.RewardType.gems1:
                    GemsSprite.SetActive(true);
                    amount.text = "x1 ";
                    reward.text = "1 GEM!";
                    GameData.GemsToSpend += 1;
                    PlayerData.Gems = GameData.GemsToSpend;
                    break;
                case CardRewards.RewardType.headStart5:
                    HelicopterSprite.SetActive(true);
                    amount.text = "x5 ";
                    reward.text = "5 SUPER BOOSTS!";
                    // Head-start rewards are credited to SuperBoostQuantity and shown as super
                    // boosts.
                    GameData.SuperBoostQuantity += 5;
                    PlayerData.SuperBoost = GameData.SuperBoostQuantity;
                    break;
                case CardRewards.RewardType.headStart3:
                    HelicopterSprite.SetActive(true);
                    amount.text = "x3 ";
                    reward.text = "3 SUPER BOOSTS!";
                    GameData.SuperBoostQuantity += 3;
                    PlayerData.SuperBoost = GameData.SuperBoostQuantity;
                    break;
                case CardRewards.RewardType.headStart1:
                    HelicopterSprite.SetActive(true);
                    amount.text = "x1 ";
                    reward.text = "1 SUPER BOOST!";
                    GameData.SuperBoostQuantity += 1;
                    PlayerData.SuperBoost = GameData.SuperBoostQuantity;
                    break;
                case CardRewards.RewardType.bonusBlast1:
                    BonusBlastSprite.SetActive(true);
                    amount.text = "x1 ";
                    reward.text = "1 BONUS BLAST!";
                    // Bonus blasts are credited to DeathRocketQuantity.
                    GameData.DeathRocketQuantity += 1;
                    PlayerData.DeathRocket = GameData.DeathRocketQuantity;
                    break;
                case CardRewards.RewardType.bonusBlast3:
                    BonusBlastSprite.SetActive(true);
                    amount.text = "x3 ";
                    reward.text = "3 BONUS BLASTS!";
                    GameData.DeathRocketQuantity += 3;
                    PlayerData.DeathRocket = GameData.DeathRocketQuantity;
                    break;
                case CardRewards.RewardType.bonusBlast5:
                    BonusBlastSprite.SetActive(true);
                    amount.text = "x5 ";
                    reward.text = "5 BONUS BLASTS!";
                    GameData.DeathRocketQuantity += 5;
                    PlayerData.DeathRocket = GameData.DeathRocketQuantity;
                    break;
                case CardRewards.RewardType.helmets10:
                    HelmetSprite.SetActive(true);
                    amount.text = "x10 ";
                    reward.text = "10 HOVERBOARDS!";
                    // Helmet rewards are credited to HelmetQuantity, while the headline calls them
                    // hoverboards.
                    GameData.HelmetQuantity += 10;
                    PlayerData.Helmet = GameData.HelmetQuantity;
                    break;
                case CardRewards.RewardType.helmets5:
                    HelmetSprite.SetActive(true);
                    amount.text = "x5 ";
                    reward.text = "5 HOVERBOARDS!";
                    GameData.HelmetQuantity += 5;
                    PlayerData.Helmet = GameData.HelmetQuantity;
                    break;
                case CardRewards.RewardType.helmets3:
                    HelmetSprite.SetActive(true);
                    amount.text = "x3 ";
                    reward.text = "3 HOVERBOARDS!";
                    GameData.HelmetQuantity += 3;
                    PlayerData.Helmet = GameData.HelmetQuantity;
                    break;
                case CardRewards.RewardType.helmets2:
                    HelmetSprite.SetActive(true);
                    amount.text = "x2 ";
                    reward.text = "2 HOVERBOARDS!";
                    GameData.HelmetQuantity += 2;
                    PlayerData.Helmet = GameData.HelmetQuantity;
                    break;
                case CardRewards.RewardType.helmets1:
                    HelmetSprite.SetActive(true);
                    amount.text = "x1 ";
                    reward.text = "A HOVERBOARD!";
                    GameData.HelmetQuantity += 1;
                    PlayerData.Helmet = GameData.HelmetQuantity;
                    break;
                // A character token is drawn and credited by GetTokenType, which sets the icon and text.
                case CardRewards.RewardType.characterToken:
                    GetTokenType(manager, reward);
                    break;
            }

            // The back copy is taken after the switch so that it also picks up headlines written
            // inside GetTokenType.
            rewardBack.text = reward.text;
            // The label size depends on its length, counting the trailing space. "x5 " has 3
            // characters and gets 0.07. "x10 " and "x2k " have 4 and get 0.06. "x500 ", "x10k "
            // and "x250k " have 5 or more and get 0.04.
            if (amount.text.Length < 4)
                amount.scale = new Vector3(0.07f, 0.07f, 0.07f);
            else if (amount.text.Length < 5)
                amount.scale = new Vector3(0.06f, 0.06f, 0.06f);
            else
                amount.scale = new Vector3(0.04f, 0.04f, 0.04f);

            // Saving comes last, once every counter and token has been updated, so the whole
            // credit is persisted in one call.
            PlayerData.SaveAll();
        }

        /// <summary>
        /// Draws a random token reward from the manager and adds one to its CurrentTokens. It then
        /// shows the icon and headline for that token type. If the token's CanReceive is false
        /// afterwards, it records the type in the static unlock fields for the exit handler.
        /// </summary>
        public void GetTokenType(CardRewardsManager manager, tk2dTextMesh reward)
        {
            TokenRewards token = manager.GetRandomTokenReward();
            // The count is raised before the switch, so a token type with no case is still
            // credited, only without an icon or new text.
            token.token.CurrentTokens++;

            switch (token.token.Token)
            {
                case Tokens.TokenType.ERICA:
                    amount.text = "x1 ";
                    reward.text = "1 ERICA TOKEN!";
                    EricaSprite.SetActive(true);
                    break;
                case Tokens.TokenType.COREY:
                    amount.text = "x1 ";
                    reward.text = "1 COREY TOKEN!";
                    CoreySprite.SetActive(true);
                    break;
                case Tokens.TokenType.BUBBLES:
                    amount.text = "x1 ";
                    reward.text = "1 BUBBLES TOKEN!";
                    BubblesSprite.SetActive(true);
                    break;
                // The three bike token types show headline names that differ from their enum
                // names.
                case Tokens.TokenType.ERICA_BIKE:
                    amount.text = "x1 ";
                    reward.text = "1 DIVA TOKEN!";
                    EricaBikeSprite.SetActive(true);
                    break;
                case Tokens.TokenType.COREY_BIKE:
                    amount.text = "x1 ";
                    reward.text = "1 GREYSKULL TOKEN!";
                    CoreyBikeSprite.SetActive(true);
                    break;
                case Tokens.TokenType.BUBBLES_BIKE:
                    amount.text = "x1 ";
                    reward.text = "1 CHIMPIZZA TOKEN!";
                    BubblesBikeSprite.SetActive(true);
                    break;
            }

            // This check runs after the increment, so the token just credited can be the one that
            // turns CanReceive false and routes the exit to the unlock menu.
            if (!token.token.CanReceive)
            {
                UnlockedCharacter = true;
                UnlockedCharacterType = token.token.Token;
            }
        }
    }

    /// <summary>
    /// Created in Start and shared by all three card buttons and by the token draw.
    /// </summary>
    private CardRewardsManager cardRewardsManager;
    public GameObject Starburst;
    public tk2dUIItem TapToContinue;

    /// <summary>
    /// Indices 0 to 2 are used throughout, so at least three entries are needed, with entry i tied
    /// to CardButton i.
    /// </summary>
    public MysteryCard[] Cards;

    /// <summary>
    /// The button numbers are offset from the handler names: CardButton0 fires CardButton1OnClick,
    /// CardButton1 fires CardButton2OnClick and CardButton2 fires CardButton3OnClick.
    /// </summary>
    public tk2dUIItem CardButton0;
    public tk2dUIItem CardButton1;
    public tk2dUIItem CardButton2;

    public GameObject Holder;
    public GameObject ChooseACard;
    public GameObject YouWon;

    public tk2dTextMesh PrizeText;
    public tk2dTextMesh PrizeTextBack;

    /// <summary>
    /// Static so that the nested MysteryCard, which holds no reference to this menu, can set it.
    /// Show clears it, and BackButtonOnClick reads it and clears it again.
    /// </summary>
    [HideInInspector] public static bool UnlockedCharacter = false;
    public static Tokens.TokenType UnlockedCharacterType;

    /// <summary>
    /// Captured in Start from each card's parent so that ResetForAnimation can undo the centring
    /// tween of an earlier pick.
    /// </summary>
    private Vector3 initialCard0Position;
    private Vector3 initialCard1Position;
    private Vector3 initialCard2Position;
    /// <summary>
    /// Local position the chosen card's parent is tweened to.
    /// </summary>
    private Vector3 CenterCardPosition = new Vector3(56.22629f, -1.649f, -0.2906048f);

    /// <summary>
    /// isAnimating blocks BackButtonOnClick while a show or hide coroutine runs. canClick is true
    /// only from the end of dealing until the first pick, which limits each showing to one reward.
    /// </summary>
    private bool isAnimating = false;
    private bool canClick = false;
    private bool isShowing = false;

    // Use this for initialization
    void Start()
    {
        // These subscriptions happen once per object in Start, not on every Show, so the handlers
        // are not added twice.
        CardButton0.OnClick += CardButton1OnClick;
        CardButton1.OnClick += CardButton2OnClick;
        CardButton2.OnClick += CardButton3OnClick;
        TapToContinue.OnClick += TapToContinueOnClick;

        // These must be read while the cards are still in their layout positions, because every
        // later reset returns to them.
        initialCard0Position = Cards[0].Card.transform.parent.localPosition;
        initialCard1Position = Cards[1].Card.transform.parent.localPosition;
        initialCard2Position = Cards[2].Card.transform.parent.localPosition;

        cardRewardsManager = new CardRewardsManager();
    }

    /// <summary>
    /// Each showing resets the state, starts the starburst, freezes and hides the cards, and then
    /// runs AnimatedShow followed by ShowCards to deal them.
    /// </summary>
    public override void Show()
    {
        base.Show();
        TapToContinue.gameObject.SetActive(false);
        // Cleared so that an unlock recorded in a previous showing cannot reroute this exit.
        UnlockedCharacter = false;

        ResetForAnimation();

        ChooseACard.SetActive(true);
        YouWon.SetActive(false);

        Starburst.GetComponent<Animation>().Play("Start");
        Starburst.GetComponent<Animation>().PlayQueued("Spin");

        canClick = false;

        // Rewinding, playing at speed zero and then deactivating holds each card on the first
        // frame of Show, hidden until ShowCards turns it on.
        Cards[0].Card.GetComponent<Animation>().Rewind("Show");
        Cards[1].Card.GetComponent<Animation>().Rewind("Show");
        Cards[2].Card.GetComponent<Animation>().Rewind("Show");

        Cards[0].Card.GetComponent<Animation>().Play("Show");
        Cards[1].Card.GetComponent<Animation>().Play("Show");
        Cards[2].Card.GetComponent<Animation>().Play("Show");

        Cards[0].Card.GetComponent<Animation>()["Show"].speed = 0.0f;
        Cards[1].Card.GetComponent<Animation>()["Show"].speed = 0.0f;
        Cards[2].Card.GetComponent<Animation>()["Show"].speed = 0.0f;

        Cards[0].Card.SetActive(false);
        Cards[1].Card.SetActive(false);
        Cards[2].Card.SetActive(false);

        // AnimatedShow waits 0.3 s in total before its callback starts the dealing coroutine.
        StartCoroutine(AnimatedShow(() =>
        {
            StartCoroutine(ShowCards());
        }));

    }

    /// <summary>
    /// Enables and plays card i at normal speed with a whoosh, 0.3 s apart. Clicks open 0.3 s after
    /// the third card, about 0.9 s after dealing starts and about 1.2 s after Show.
    /// </summary>
    IEnumerator ShowCards()
    {
        Cards[0].Card.SetActive(true);
        Cards[0].Card.GetComponent<Animation>().Play("Show");
        Cards[0].Card.GetComponent<Animation>()["Show"].speed = 1.0f;
        GameAudioController.PlayCardWhoosh();

        yield return new WaitForSeconds(0.3f);

        GameAudioController.PlayCardWhoosh();
        Cards[1].Card.SetActive(true);
        Cards[1].Card.GetComponent<Animation>().Play("Show");
        Cards[1].Card.GetComponent<Animation>()["Show"].speed = 1.0f;

        yield return new WaitForSeconds(0.3f);

        GameAudioController.PlayCardWhoosh();
        Cards[2].Card.SetActive(true);
        Cards[2].Card.GetComponent<Animation>().Play("Show");
        Cards[2].Card.GetComponent<Animation>()["Show"].speed = 1.0f;
        
        yield return new WaitForSeconds(0.3f);

        canClick = true;
    }

    /// <summary>
    /// Keeps isAnimating set for 0.3 s. After 0.05 s it stops every card animation, and at the end
    /// it runs finishAction.
    /// </summary>
    IEnumerator AnimatedShow(System.Action finishAction)
    {
        isAnimating = true;
        ResetForAnimation();

        yield return new WaitForSeconds(0.05f);

        Cards[0].Card.GetComponent<Animation>().Stop();
        Cards[1].Card.GetComponent<Animation>().Stop();
        Cards[2].Card.GetComponent<Animation>().Stop();
        yield return new WaitForSeconds(0.25f);

        isAnimating = false;
        finishAction();
    }

    /// <summary>
    /// Restores the holder to unit scale and puts each card's parent back at the position recorded
    /// in Start.
    /// </summary>
    private void ResetForAnimation()
    {
        Holder.transform.localScale = Vector3.one;
        Cards[0].Card.transform.parent.localPosition = initialCard0Position;
        Cards[1].Card.transform.parent.localPosition = initialCard1Position;
        Cards[2].Card.transform.parent.localPosition = initialCard2Position;
    }

    /// <summary>
    /// Only holds isAnimating for 0.3 s and then runs finishAction; it moves nothing itself.
    /// </summary>
    public IEnumerator AnimatedHide(System.Action finishAction)
    {
        isAnimating = true;
        yield return new WaitForSeconds(0.3f);

        isAnimating = false;
        finishAction();
    }

    void TapToContinueOnClick()
    {
        BackButtonOnClick();
    }

    /// <summary>
    /// Tap-to-continue appears one second after a pick. OnBackButtonPressed waits for it too, so
    /// neither input can close the menu during the reveal.
    /// </summary>
    IEnumerator DelayedExit()
    {
        yield return new WaitForSeconds(1.0f);
        TapToContinue.gameObject.SetActive(true);

    }


    /// <summary>
    /// UI part shared by all three picks: switches the heading to the won state, plays the flip
    /// sound and starts the exit delay.
    /// </summary>
    void CardClicked()
    {
        ChooseACard.SetActive(false);
        YouWon.SetActive(true);
        GameAudioController.PlayCardFlipPop();
        StartCoroutine(DelayedExit());
    }

    void CardButton1OnClick() 
    {
        if (canClick)
        {
            // The reward is credited and saved at click time, before the flip animation plays.
            Cards[0].SetSpriteAndTextForReward(cardRewardsManager,cardRewardsManager.GetRandomCardReward(), PrizeText, PrizeTextBack);
            CardClicked();
            Cards[0].Card.GetComponent<Animation>().Play("Rotate");
            Cards[1].Card.GetComponent<Animation>().Play("Hide");
            Cards[2].Card.GetComponent<Animation>().Play("Hide");
            // Slides the chosen card's parent to CenterCardPosition over TWEEN_POSITION_TIME;
            // ResetForAnimation moves it back on the next Show.
            AVUtility.TweenPositionEaseInOut(Cards[0].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, CenterCardPosition);
            // After this, taps on any card do nothing until the next Show.
            canClick = false;
        }
    }

    void CardButton2OnClick()
    {
        if (canClick)
        {
            // The middle card flips where it stands, with no position tween.
            Cards[1].SetSpriteAndTextForReward(cardRewardsManager, cardRewardsManager.GetRandomCardReward(), PrizeText, PrizeTextBack);
            CardClicked();
            Cards[1].Card.GetComponent<Animation>().Play("Rotate");
            Cards[0].Card.GetComponent<Animation>().Play("Hide");
            Cards[2].Card.GetComponent<Animation>().Play("Hide");
            canClick = false;
        }
    }


    void CardButton3OnClick() 
    {
        if (canClick)
        {
            Cards[2].SetSpriteAndTextForReward(cardRewardsManager, cardRewardsManager.GetRandomCardReward(), PrizeText, PrizeTextBack);
            CardClicked();
            Cards[2].Card.GetComponent<Animation>().Play("Rotate");
            Cards[0].Card.GetComponent<Animation>().Play("Hide");
            Cards[1].Card.GetComponent<Animation>().Play("Hide");
            AVUtility.TweenPositionEaseInOut(Cards[2].Card.transform.parent.gameObject, TWEEN_POSITION_TIME, CenterCardPosition);
            canClick = false;
        }
    }

    /// <summary>
    /// Ignored while a show or hide coroutine runs or while the panel is not showing. After the 0.3
    /// s hide, it either pops the menu and runs the shop check, or calls PopMenu(false), opens the
    /// character unlock menu for the recorded type and clears the flag.
    /// </summary>
    void BackButtonOnClick()
    {
        if (!isAnimating && IsPanelShowing())
        {
            StartCoroutine(AnimatedHide(() =>
            {
                isShowing = false;

                if (!UnlockedCharacter)
                {
                    NMenuManager.Manager.PopMenu();
                    NMenuManager.Manager.CheckShop();
                }
                else
                {
                    NMenuManager.Manager.PopMenu(false);
                    NMenuManager.Manager.DisplayMenuCardCharacterUnlock(UnlockedCharacterType);

                    UnlockedCharacter = false;
                }
            }));
        }
    }

    /// <summary>
    /// Back only closes the menu once tap-to-continue is visible, so it cannot skip picking a card.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        if (TapToContinue.gameObject.activeInHierarchy)
        {
            BackButtonOnClick();
        }
    }
}
