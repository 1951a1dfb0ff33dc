/*
 * Checks bonus spawning and pickups through Run. Each number list given to Run becomes the
 * spawner's probabilityOfEach, Pickups steps up to 100 frames waiting for clones and returns their
 * paths, and a "Player1+path" line puts Player1 in contact with a pickup. The damage case fixes
 * how long a boost lasts, and the spike cases check stun and sound on activation.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BonusTests
{
    [Fact]
    public void TimersSpawnAtFreePointsAndPickupRestartsOne()
    {
        Run run = new Run(1, 100f, 0f, 0f);
        // Nothing may spawn in the first 49 frames; Pickups(0) returns at once without stepping a
        // frame.
        run.Frames(49);
        Assert.Empty(run.Pickups(0));
        List<string> pickups = run.Pickups(2);
        Assert.Equal(2, pickups.Count);
        // The second path segments differ, so the two clones sit under different spawn points.
        Assert.NotEqual(pickups[0].Split('/')[1], pickups[1].Split('/')[1]);
        run.Lines("Player1+" + pickups[0]);
        Assert.Single(run.Pickups(0));
        Assert.Equal(2, run.Pickups(2).Count);
        // Taking pickups as they come, one lands on a point whose number is a running timer's key.
        for (int i = 0; i < 4; ++i)
            run.Lines("Player1+" + run.Pickups(1)[0]);
        Assert.Equal(2, run.Pickups(2).Count);
    }

    [Fact]
    public void ProbabilitiesThatDoNotPairOrSumTo100SpawnNothing()
    {
        // Two values where three are expected give one pairing error, and the 100 frames then log
        // two null-prefab errors.
        Run run = new Run(1, 50f, 50f);
        run.Frames(100);
        Assert.Equal(1, run.Printed("Error Probability and bonuses not set correctly (2-3)"));
        Assert.Equal(2, run.Printed("Error Prefab Null -- BONUS_PICKING"));
        // 40 + 30 + 20 = 90, so here the sum check fails instead.
        run = new Run(1, 40f, 30f, 20f);
        run.Frames(100);
        Assert.Equal(1, run.Printed("Error Probabilities sum of Bonus superior/inferior to 100.."));
        Assert.Equal(2, run.Printed("Error Prefab Null -- BONUS_PICKING"));
        Assert.Empty(run.Pickups(0));
    }

    [Fact]
    public void SpearPickupSetsAmmunition()
    {
        Run run = new Run(1, 100f, 0f, 0f);
        string spear = run.Pickups(1)[0];
        run.Lines("Player1+" + spear);
        Assert.Equal(3, run.Get<Player>("Player1").spearAmunition);
        Assert.False(run.Exists(spear));
    }

    [Fact]
    public void DamagePickupBoostsForBonusTime()
    {
        Run run = new Run(1, 0f, 100f, 0f);
        Player player = run.Get<Player>("Player1");
        ParticleSystem strength = run.Get<ParticleSystem>("Player1/StrengthEffect");
        string bonus = run.Pickups(1)[0];
        run.Lines("Player1+" + bonus);
        Assert.Equal(1.05f, player.damage, 4);
        Assert.True(strength.isPlaying);
        Assert.Equal(1, run.Printed("Play strengthP1"));
        Assert.False(run.Get<Renderer>(bonus + "/Model").enabled);
        // The boost must still hold 123 frames after the pickup and be gone three frames later,
        // which pins its end to that window.
        run.Frames(123);
        Assert.Equal(1.05f, player.damage, 4);
        run.Frames(3);
        Assert.Equal(1f, player.damage);
        Assert.False(strength.isPlaying);
    }

    [Fact]
    public void SecondDamagePickupOnlyTopsUpTheTime()
    {
        Run run = new Run(1, 0f, 100f, 0f);
        Player player = run.Get<Player>("Player1");
        List<string> bonuses = run.Pickups(2);
        run.Lines("Player1+" + bonuses[0]);
        run.Frames(50);
        run.Lines("Player1+" + bonuses[1]);
        // Still 1.05, not 1.1025, so a second pickup does not stack the boost.
        Assert.Equal(1.05f, player.damage, 4);
        // Combined with the 180 frames below, the boost outlasts the 126 frames a single pickup
        // gives, yet ends within 180 of the first pickup.
        run.Frames(100);
        Assert.Equal(1.05f, player.damage, 4);
        run.Frames(30);
        Assert.Equal(1f, player.damage);
        Assert.False(run.Exists(bonuses[0]));
    }

    [Fact]
    public void StunPickupClearsMeter()
    {
        Run run = new Run(1, 0f, 0f, 100f);
        Player player = run.Get<Player>("Player1");
        string bonus = run.Pickups(1)[0];
        player.percentStun = 4f;
        run.Lines("Player1+" + bonus);
        // The meter of 4 goes straight to 0, not down by a step.
        Assert.Equal(0f, player.percentStun);
        Assert.True(run.Get<ParticleSystem>("Player1/LifeEffect").isPlaying);
        Assert.Equal(1, run.Printed("Play lifeP1"));
        Assert.False(run.Exists(bonus));
    }

    [Fact]
    public void ActiveSpikesStunPlayersInside()
    {
        Run run = new Run(1);
        run.Lines("Player1+Spikes", "Spikes.active=true");
        // The player inside when the spikes turn on gains 2 stun; the one outside gains none.
        Assert.Equal(2f, run.Get<Player>("Player1").percentStun);
        Assert.Equal(0f, run.Get<Player>("Player2").percentStun);
        Assert.Equal(1, run.Printed("Play spikesP1"));
        // The punching hitbox of a player in the second slot does not take the free first one too.
        run = new Run(1);
        run.Lines("Player1+Spikes", "Player2+Spikes", "Player1-Spikes", "Player2Fire1 Player2/HitL+Spikes", "Spikes.active=true");
        // Player2 is inside twice, by body and by hitbox, yet gains 2 only once.
        Assert.Equal(2f, run.Get<Player>("Player2").percentStun);
    }

    [Fact]
    public void SpikeSoundPlaysOncePerActivation()
    {
        Run run = new Run(1);
        // Two idle frames with the spikes still active add no sound; only the off-then-on switch
        // plays it again.
        run.Lines("Player1+Spikes", "Spikes.active=true", "", "", "Spikes.active=false", "Spikes.active=true");
        Assert.Equal(2, run.Printed("Play spikesP1"));
    }
}
