/// <summary>
/// An integer rectangle in GUI space (y grows downward): the top-left corner, width and height.
/// </summary>
public class Rectangle
{
	private int x;
	private int y;
	private int width;
	private int height;

	public Rectangle(int x, int y, int width, int height){
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	/// <summary>
	/// The left and top edges are inside, the right and bottom edges are not.
	/// </summary>
	public bool contains(int px, int py){
		return px >= x && py >= y && px < x + width && py < y + height;
	}

	public int getX(){
		return x;
	}

	public int getY(){
		return y;
	}

	public int getWidth(){
		return width;
	}

	public int getHeight(){
		return height;
	}
}
