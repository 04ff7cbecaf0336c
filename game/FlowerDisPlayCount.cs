/**
 * 一个数字显示信息类
 */
public class FlowerDisPlayCount {
	/// <summary>
	/// Starts at 0; the setter stores any int unchecked, negatives included.
	/// </summary>
	private int count;

	/// <summary>
	/// Starts false and changes only through the setter.
	/// </summary>
	private bool correct;

	public FlowerDisPlayCount() {
				count = 0;
				correct = false;
	}

	public void setCount(int _count) {
		count = _count;
	}

	public int getCount() {
		return count;
	}

	public void setCorrect(bool _correct) {
		correct = _correct;
	}

	public bool isCorrect() {
		return correct;
	}
}
