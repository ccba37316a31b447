/// <summary>
/// The rules of one game mode. GamePlayController finds the mode component by this type and drives
/// it: PrepareGame, then NextQuest, Hint and Check with the tapped value, and DestroyGame.
/// </summary>
public interface GamePlayInterface {
	void PrepareGame();
	void NextQuest();
	void Hint();
	void Check(int value);
	void DestroyGame();
}
