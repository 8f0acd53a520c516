/*
 * Immutable integer grid position with value equality, a hash built from both axes, and
 * component-wise addition for offsetting one position by another.
 */
using UnityEngine;

public struct Coordinates
{
	public readonly int x;
	public readonly int y;
	
	public Coordinates(int x, int y)
	{
		this.x = x;
		this.y = y;
	}
	
	public override bool Equals(object coor)
	{
		if(coor is Coordinates)
		{
			Coordinates iCoor = (Coordinates) coor;
			
			return (iCoor.x == x && iCoor.y == y);
		}
		
		return false;
	}
	
	/// <summary>
	/// XOR of the two int hashes, so equal coordinates give equal hashes; e.g. (3,5) hashes to 3^5
	/// = 6.
	/// </summary>
	public override int GetHashCode()
	{
		return (x.GetHashCode() ^ y.GetHashCode());
	}
	
	public static Coordinates operator + (Coordinates coor1, Coordinates coor2)
	{
		return new Coordinates(coor1.x + coor2.x, coor1.y + coor2.y);
	}			
}
