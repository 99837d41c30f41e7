using UnityEngine;

/// <summary>
/// Manages multiplier and boost buttons visibility.
/// </summary>
public class BuffButtonsController : MonoBehaviour
{
    /// <summary>
    /// Multiplier shop item.
    /// </summary>
    public ConsumableShopItem multiplierShopItem;

    /// <summary>
    /// Boost shop item.
    /// </summary>
    public ConsumableShopItem boostShopItem;

    /// <summary>
    /// Buff button active time.
    /// </summary>
    public float buffButtonTime;

    /// <summary>
    /// Timer to restrict buff buttons hiding.
    /// </summary>
    Timer buttonHideTimer;

    /// <summary>
    /// Updates HUD buttons.
    /// </summary>
    /// <param name="hud">Hud instance.</param>
    void UpdateHUD(HUD hud)
    {
        // Buttons show only while the item is in stock and the hide timer is running.
        var multiplierState = this.multiplierShopItem.count > 0 && !this.buttonHideTimer.isPaused;
        var boostState = this.boostShopItem.count > 0 && !this.buttonHideTimer.isPaused;

        hud.SetMultiplierButtonVisible(multiplierState);
        hud.SetBoostButtonVisible(boostState);
    }

    void Awake()
    {
        var hud = HUD.Find();
        hud.onShow += this.UpdateHUD;
        hud.onMultiplierClicked += (HUD a) =>
        {
            this.multiplierShopItem.Use(1);
            hud.SetMultiplierButtonVisible(false);
        };
        hud.onBoostClicked += (HUD a) => 
        {
            this.boostShopItem.Use(1);
            hud.SetBoostButtonVisible(false);
        };

        this.buttonHideTimer = Timer.Create();
        this.buttonHideTimer.onTimeUp += (Timer self) =>
        {
            // When time runs out the timer pauses, which hides both buttons until the next birth.
            self.isPaused = true;
            this.UpdateHUD(hud);
        };

        // Each birth restarts the timer for buffButtonTime seconds.
        Hero.Find().onBorn += (hero) => { this.buttonHideTimer.SetTime(buffButtonTime); this.buttonHideTimer.isPaused = false;};
    }
}
