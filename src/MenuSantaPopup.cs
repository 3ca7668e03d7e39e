/*
 * Runs a holiday offer popup. Show grows Holder from zero scale over a 0.3 s ease-in-out tween and
 * fills the token count and the days-remaining text; each back mesh copies its front mesh's text.
 * The close button and the device back key share one path: a matching 0.3 s shrink tween, after
 * which the menu manager pops this menu. isAnimating is set for the length of either tween and
 * blocks closing while it is set. The buy button only logs an analytics event.
 */
using System;
using UnityEngine;

public class MenuSantaPopup : IMenu
{
	public tk2dUIItem CloseButton;

	public tk2dUIItem BuyButton;

	public GameObject Holder;

	private bool isAnimating;

	public tk2dTextMesh PriceFront;

	public tk2dTextMesh PriceBack;

	public tk2dTextMesh BoxAmountFront;

	public tk2dTextMesh BoxAmountBack;

	public tk2dTextMesh TimeRemainFront;

	public tk2dTextMesh TimeRemainBack;

	private const int santaInAppPos = 10;

	public const int CoinReward = 100000;

	public const int GemReward = 70;

	public const int HelmetReward = 5;

	public const int RocketReward = 5;

	public const int HelicopterReward = 5;

	private bool isShowing;

	private Vector3 startScale = new Vector3(1f, 1f, 1f);

	public MenuSantaPopup()
	{
	}

	private void Start()
	{
		// Handlers are attached once in Start, so calling Show again does not add duplicate
		// subscriptions.
		this.CloseButton.OnClick += new Action(this.BackButtonOnClick);
		this.BuyButton.OnClick += new Action(this.BuyButtonOnClick);
	}

	public override void Show()
	{
		base.Show();
		// Holder is collapsed before the coroutine starts, so it does not flash at full size for a
		// frame.
		this.ResetForAnimation();
		base.StartCoroutine(this.AnimatedShow());
		string price = string.Empty;
		if (price != string.Empty)
		{
			this.PriceFront.text = price;
			this.PriceBack.text = this.PriceFront.text;
		}
		this.isShowing = true;
		// With 3 current tokens and a maximum of 10, this reads "3/10".
		this.BoxAmountFront.text = string.Concat(SantaToken.Instance.CurrentTokens, "/", SantaToken.Instance.MaxTokens);
		this.BoxAmountBack.text = this.BoxAmountFront.text;
		this.TimeRemainFront.text = string.Concat("ONLY ", GameData.DaysRemainOfChristmas, " DAYS REMAINING!");
		this.TimeRemainBack.text = this.TimeRemainFront.text;
	}

	private void PopupHide()
	{
		// Closes only while Show's state is in effect; isShowing is cleared only once a hide has
		// finished.
		if (this.isShowing)
		{
			this.BackButtonOnClick();
		}
	}

	private System.Collections.IEnumerator AnimatedShow()
	{
		this.isAnimating = true;
		this.ResetForAnimation();
		TweenScale tweenScale = TweenScale.Begin(this.Holder, 0.3f, this.startScale);
		tweenScale.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
	}

	private void ResetForAnimation()
	{
		this.Holder.transform.localScale = Vector3.zero;
	}

	public System.Collections.IEnumerator AnimatedHide(Action finishAction)
	{
		this.isAnimating = true;
		TweenScale tweenScale = TweenScale.Begin(this.Holder, 0.3f, Vector3.zero);
		tweenScale.method = UITweener.Method.EaseInOut;
		yield return new WaitForSeconds(0.3f);
		this.isAnimating = false;
		finishAction();
	}

	private void BuyButtonOnClick()
	{
		PluginInterface.GoogleAnalyticsInstance.LogEvent("Santa", "Buy", string.Empty, 0);
	}

	private void BackButtonOnClick()
	{
		if (!this.isAnimating && base.IsPanelShowing())
		{
			// isShowing is cleared and the menu popped only after the 0.3 s shrink, so the popup
			// stays on screen until it has fully collapsed.
			base.StartCoroutine(this.AnimatedHide(() => {
				this.isShowing = false;
				NMenuManager.Manager.PopMenu();
			}));
		}
	}

	public override void OnBackButtonPressed()
	{
		this.BackButtonOnClick();
	}
}
