/*
 * Checks how Attributes absorbs damage: shield first, then armour, then hull; an orbital
 * installation loses less to beams than to missiles, and damage passing the armour marks a ship
 * destroyed even with hull left.
 */
using UnityEngine;
using Xunit;

public class AttributesTests
{
    private static Attributes Make(bool installation = false)
    {
        var a = new GameObject("ship").AddComponent<Attributes>();
        a.isOrbitalInstallation = installation;
        return a;
    }

    [Fact]
    public void BeamDamageGoesToShieldThenArmourThenHull()
    {
        Engine.Reset();
        var a = Make();
        a.shieldHealth = 10; a.armor = 50; a.shipHealth = 100;
        // 25 against a shield of 10 empties it, and the other 15 come off the armour, taking it
        // from 50 to 35.
        a.TakeBeamDamage(25);
        Assert.Equal(0, a.shieldHealth);
        Assert.Equal(35, a.armor);
        a.TakeBeamDamage(35);
        Assert.Equal(0, a.armor);
        Assert.False(a.IsDestroyed());
        a.TakeBeamDamage(100);
        Assert.Equal(0, a.shipHealth);
        Assert.False(a.IsDestroyed());
        a.TakeBeamDamage(1);
        Assert.True(a.IsDestroyed());
    }

    [Fact]
    public void InstallationsTakeLessBeamDamageButFullMissileDamage()
    {
        Engine.Reset();
        var a = Make(true);
        a.TakeBeamDamage(50);
        Assert.Equal(60, a.shieldHealth);
        a.TakeMissileDamage(50);
        Assert.Equal(10, a.shieldHealth);
    }

    [Fact]
    public void DamagePastTheArmourDestroysTheShipAtOnce()
    {
        Engine.Reset();
        var a = Make();
        a.shieldHealth = 0; a.armor = 10;
        // With no shield, 11 against armour 10 leaves one point past the armour; the hull stays at
        // 100, yet the ship counts as destroyed.
        a.TakeMissileDamage(11);
        Assert.Equal(0, a.armor);
        Assert.Equal(100, a.shipHealth);
        Assert.True(a.IsDestroyed());
    }
}
