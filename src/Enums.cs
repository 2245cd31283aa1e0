/// <summary>
/// Named values for game modes, run states, steering controls, record kinds, sync follow-ups and
/// cars.
/// </summary>
public enum GameMode { Survival, TimeTrial, Arena }

public enum LevelState { Idle, ReadyToStart, GameStart, Paused, Timeout, Finished, Aborted, GameOver }

public enum Control { OnScreen, Gyro, GyroManual }

public enum ScoreType { Distance, TrialTime, Drift }

public enum AfterSync { None }

public enum CarName { Rally }
