/// <summary>
/// Lists player action states and the two facing directions, with left as -1 and right as 1.
/// </summary>
public enum PlayerAction {
	E_IDLE,
	E_MOVE,
	E_JUMP_START,
	E_JUMP_UP,
	E_JUMP_DOWN,
	E_JUMP_FINISH,
	E_ATTACK_PUNCH,
	E_ATTACK_STUN,
	E_THROW_SPEARE,
	E_DRAG,
	E_DRAG_MOVE,
	E_DRAG_JUMP_START,
	E_DRAG_JUMP_UP,
	E_DRAG_JUMP_DOWN,
	E_DRAG_JUMP_FINISH,
	E_STUN
};
public enum PlayerDir {
	E_LEFT = -1,
	E_RIGHT = 1
};
