/*
 * Shows the stored GDPR consent on start; on click, saves the toggle state and re-sends consent to
 * the ad networks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonGPDRToggle : TButton
{
	protected override void Start () {
		base.Start ();
		IsOn = CUtils.IsGDPRConsent ();
	}
	public override void OnButtonClick () {
		base.OnButtonClick ();
		CUtils.SetGDPRConsent (isOn);
		AdmobController.instance.update_network_consent ();
	}
}
