/*
 * Drives two players in level 1 through movement, jumping, punches, stun kicks, dragging, pausing,
 * the HUD sliders and the ritual zones, one frame per input line. An axis value set by one line
 * holds on later lines until set again, contact lines use "+" and "-", and lines such as
 * "Player1.StopAnim" invoke a script method. Face and StunPlayer2 from Run give the common start:
 * Player1 touching Player2 with its right hitbox, and Player2 stun-kicked from a meter of 6.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    [Fact]
    public void HorizontalAxisMovesCappedAndZeroStops()
    {
        Run run = new Run(1);
        Player player = run.Get<Player>("Player1");
        Rigidbody2D body = run.Get<Rigidbody2D>("Player1");
        // Velocity reaches the cap of 4 within three frames at full axis.
        run.Lines("Player1Horizontal=1", "", "");
        Assert.Equal(4f, body.velocity.x);
        Assert.Equal(PlayerDir.E_RIGHT, player.dir);
        Assert.Equal(PlayerAction.E_MOVE, player.action);
        run.Lines("Player1Horizontal=-1", "");
        Assert.Equal(-4f, body.velocity.x);
        Assert.Equal(PlayerDir.E_LEFT, player.dir);
        // A zero axis stops the player on that same frame and returns it to idle.
        run.Lines("Player1Horizontal=0");
        Assert.Equal(0f, body.velocity.x);
        Assert.Equal(PlayerAction.E_IDLE, player.action);
    }

    [Fact]
    public void JumpLeavesGroundAndPlatformLands()
    {
        Run run = new Run(1);
        Player player = run.Get<Player>("Player1");
        PlayerMove move = run.Get<PlayerMove>("Player1");
        run.Lines("Player1Vertical=1");
        Assert.Equal(PlayerAction.E_JUMP_START, player.action);
        Assert.False(move.isGrounded);
        Assert.Equal(8f, run.Get<Rigidbody2D>("Player1").velocity.y, 3);
        Assert.Equal(1, run.Printed("Play jumpP1"));
        // Leaving the ground turns the jump start into the rising phase; touching ground again
        // grounds the player.
        run.Lines("Player1Vertical=0 Player1-Ground");
        Assert.Equal(PlayerAction.E_JUMP_UP, player.action);
        run.Lines("Player1+Ground");
        Assert.True(move.isGrounded);
    }

    [Fact]
    public void StunnedPlayerNeitherMovesNorLosesStunOnLanding()
    {
        Run run = new Run(1);
        Player player = run.Get<Player>("Player2");
        run.Lines("");
        player.percentStun = 6f;
        player.action = PlayerAction.E_STUN;
        // Holding right and landing again must both leave a stunned player still and stunned.
        run.Lines("Player2Horizontal=1 Player2-Ground", "Player2+Ground");
        Assert.Equal(0f, run.Get<Rigidbody2D>("Player2").velocity.x);
        Assert.Equal(PlayerAction.E_STUN, player.action);
    }

    [Fact]
    public void PunchHitsOnceAndStopAnimAllowsTheNext()
    {
        Run run = new Run(1);
        Player rival = run.Get<Player>("Player2");
        run.Face();
        run.Lines("Player1Fire1");
        Assert.True(run.Active("Player1/HitR"));
        Assert.Equal(PlayerAction.E_ATTACK_PUNCH, run.Get<Player>("Player1").action);
        // The hit lands on the frame after Fire1: the meter goes from 0 to 1, one hit sound plays
        // and the hitbox turns off.
        run.Lines("");
        Assert.Equal(1f, rival.percentStun);
        Assert.Equal(1, run.Printed("Play kickHitP1"));
        Assert.False(run.Active("Player1/HitR"));
        // Without StopAnim a second Fire1 only plays the empty-kick sound; the meter stays at 1,
        // as the 2 after the next hit shows.
        run.Lines("Player1Fire1", "");
        Assert.Equal(1, run.Printed("Play kickEmptyP1"));
        run.Lines("Player1.StopAnim", "Player1Fire1", "");
        Assert.Equal(2f, rival.percentStun);
        // Only a grounded attacker hits.
        run.Lines("Player1.StopAnim Player1-Ground", "Player1Fire1", "");
        Assert.Equal(2f, rival.percentStun);
    }

    [Fact]
    public void MeterStopsAtMaxAndFreezesWhileStunned()
    {
        Run run = new Run(1);
        Player rival = run.Get<Player>("Player2");
        run.Face();
        rival.percentStun = 9.5f;
        // 9.5 + 1 would be 10.5, so the meter clamps at 10 and the max sound plays for Player2.
        run.Lines("Player1Fire1", "");
        Assert.Equal(10f, rival.percentStun);
        Assert.Equal(1, run.Printed("Play maxStunP2"));
        run.Lines("Player1.StopAnim Player1Fire2", "", "Player1.StopAnim");
        Assert.Equal(PlayerAction.E_STUN, rival.action);
        float meter = rival.percentStun;
        run.Lines("Player1Fire1", "");
        // Punching a stunned rival adds nothing; over the two frames the meter drains by 0.04,
        // that is 0.02 a frame.
        Assert.Equal(meter - 0.04f, rival.percentStun, 3);
    }

    [Fact]
    public void StunKickStunsAndMeterDrainsToRecovery()
    {
        Run run = new Run(1);
        Player rival = run.Get<Player>("Player2");
        Rigidbody2D body = run.Get<Rigidbody2D>("Player2");
        run.StunPlayer2();
        Assert.Equal(PlayerAction.E_STUN, rival.action);
        Assert.True(body.IsSleeping());
        Assert.Equal(1, run.Printed("Play kickStunP1"));
        // With a drain of 0.02 a frame from 6: 6 − 250 × 0.02 = 1, still stunned; the next 50
        // frames empty the meter, within the 60 given, and the body wakes.
        run.Frames(250);
        Assert.Equal(PlayerAction.E_STUN, rival.action);
        Assert.InRange(rival.percentStun, 0.9f, 1.1f);
        run.Frames(60);
        Assert.Equal(PlayerAction.E_IDLE, rival.action);
        Assert.Equal(0f, rival.percentStun);
        Assert.False(body.IsSleeping());
    }

    [Fact]
    public void StunKickAtMinimumDoesNothing()
    {
        Run run = new Run(1);
        Player rival = run.Get<Player>("Player2");
        run.Face();
        rival.percentStun = 5f;
        // 5 is at the minimum that StunPlayer2 clears by using 6, so this kick stuns nothing and
        // plays no sound.
        run.Lines("Player1Fire2", "");
        Assert.NotEqual(PlayerAction.E_STUN, rival.action);
        Assert.False(run.Get<Rigidbody2D>("Player2").IsSleeping());
        Assert.Equal(0, run.Printed("Play kickStunP1"));
    }

    [Fact]
    public void DragCarriesStunnedRivalBehindWithSound()
    {
        Run run = new Run(1);
        Transform rival = run.Get<Transform>("Player2");
        run.StunPlayer2();
        run.Lines("Player1Drag=1");
        Assert.True(run.Active("Player1/HitR") && run.Active("Player1/HitL"));
        run.Lines("");
        Assert.True(run.Get<PlayerMove>("Player2").isDrag);
        // After the grab Player2 sits at x = −6; walking left then moves it to +2, on the side
        // opposite to the way Player1 walks.
        Assert.Equal(-6f, rival.position.x);
        run.Lines("Player1Horizontal=-1", "");
        Assert.Equal(2f, rival.position.x);
        Assert.Equal(PlayerAction.E_DRAG_MOVE, run.Get<Player>("Player1").action);
        Assert.Equal(1, run.Printed("Play drag"));
        // The drag sound plays once while moving and stops when the axis returns to 0.
        run.Lines("Player1Horizontal=0");
        Assert.Equal(1, run.Printed("Stop drag"));
    }

    [Fact]
    public void LettingGoReleasesTheRival()
    {
        Run run = new Run(1);
        run.StunPlayer2();
        run.Lines("Player1Drag=1", "", "Player1Horizontal=-1", "Player1Drag=0");
        Assert.False(run.Get<PlayerMove>("Player2").isDrag);
        Assert.False(run.Active("Player1/HitR") || run.Active("Player1/HitL"));
        Assert.Equal(1, run.Printed("Stop drag"));
        Assert.Equal(PlayerAction.E_IDLE, run.Get<Player>("Player1").action);
        run.Lines("Player1Horizontal=1");
        // Walking right after the release leaves the rival at x = 2, so it is no longer carried.
        Assert.Equal(2f, run.Get<Transform>("Player2").position.x);
    }

    [Fact]
    public void StartPausesAndResumes()
    {
        Run run = new Run(1);
        Rigidbody2D body = run.Get<Rigidbody2D>("Player1");
        run.Lines("StartPlayer1");
        Assert.True(Player.paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(run.Active("PauseMenu"));
        Assert.False(run.Active("HUD"));
        // While paused the held axis gives no velocity.
        run.Lines("Player1Horizontal=1");
        Assert.Equal(0f, body.velocity.x);
        // Either player's Start toggles the pause.
        run.Lines("StartPlayer2");
        Assert.False(Player.paused);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(run.Active("HUD"));
        Assert.False(run.Active("PauseMenu"));
        // ResumeGame also unpauses, and the axis of 1 held since earlier gives full speed 4 on
        // that same frame.
        run.Lines("StartPlayer1", "Player1.ResumeGame");
        Assert.False(Player.paused);
        Assert.Equal(4f, body.velocity.x);
    }

    [Fact]
    public void SlidersFollowStunMeters()
    {
        Run run = new Run(1);
        run.Lines("");
        // The slider range matches the meter cap of 10 seen in the clamping case.
        Assert.Equal(10f, run.Get<Slider>("HUD/StunPlayer1").maxValue);
        run.Get<Player>("Player2").percentStun = 3f;
        run.Lines("");
        // A meter set between frames shows on the next frame's slider.
        Assert.Equal(3f, run.Get<Slider>("HUD/StunPlayer2").value);
        Assert.Equal(0f, run.Get<Slider>("HUD/StunPlayer1").value);
    }

    [Fact]
    public void StunnedTargetInItsZoneEndsTheMatch()
    {
        Run run = new Run(1);
        run.StunPlayer2();
        // Stunned Player2 is dragged leftward into its own zone.
        run.Lines("Player1Drag=1", "", "Player1Horizontal=-1", "Player2+RitualZone2");
        Assert.Equal(1, run.Printed("SetTrigger justDoIt RitualZone2"));
        Assert.Equal(1, run.Printed("Play exorcismeP2"));
        Assert.Equal(1, run.Printed("Stop drag"));
        Assert.True(run.Active("RitualZone2/ImgG") && run.Active("RitualZone2/ImgD"));
        Assert.Equal("player1W", run.Get<Image>("RitualZone2/ImgG").sprite.name);
        Assert.Equal("player2L", run.Get<Image>("RitualZone2/ImgD").sprite.name);
        // Leaving and entering again does not replay the exorcism.
        run.Lines("Player2-RitualZone2", "Player2+RitualZone2");
        Assert.Equal(1, run.Printed("Play exorcismeP2"));
    }

    [Fact]
    public void ZoneIgnoresUnstunnedTargetAndOtherPlayer()
    {
        Run run = new Run(1);
        // Unstunned Player2 enters its zone first; then a stunned Player1 in Player2's zone must
        // not trigger it either.
        run.Lines("Player2+RitualZone2");
        Player player1 = run.Get<Player>("Player1");
        player1.percentStun = 6f;
        player1.action = PlayerAction.E_STUN;
        run.Lines("Player1+RitualZone2");
        Assert.Equal(0, run.Printed("SetTrigger justDoIt RitualZone2"));
        Assert.False(run.Active("RitualZone2/ImgG"));
    }
}
