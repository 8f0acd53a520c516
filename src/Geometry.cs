using System;
using UnityEngine;

/// <summary>
/// Cocos2d point, size and rect value types and their helpers, as the iso map code uses them
/// (Geometry.ccp(...), or ccp(...) with "using static Geometry;"). Points are values: changing a
/// copy leaves the original as it was.
/// </summary>
public static class Geometry
{
	/// <summary>
	/// A point (or offset) on the iso layer, in layer units.
	/// </summary>
	public struct CGPoint
	{
		public float x;
		public float y;

		public CGPoint(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public void SetX(float value)
		{
			x = value;
		}

		public void SetY(float value)
		{
			y = value;
		}

		public static implicit operator Vector2(CGPoint p)
		{
			return new Vector2(p.x, p.y);
		}

		public static implicit operator CGPoint(Vector2 v)
		{
			return new CGPoint(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + x + ", " + y + ")";
		}
	}

	/// <summary>
	/// A width and a height.
	/// </summary>
	public struct CGSize
	{
		public float width;
		public float height;

		public CGSize(float width, float height)
		{
			this.width = width;
			this.height = height;
		}
	}

	/// <summary>
	/// A rectangle from its lower left corner (origin) and its size.
	/// </summary>
	public struct CGRect
	{
		public CGPoint origin;
		public CGSize size;

		public CGRect(float x, float y, float width, float height)
		{
			origin = new CGPoint(x, y);
			size = new CGSize(width, height);
		}
	}

	public static readonly CGPoint CGPointZero = new CGPoint(0, 0);

	public static CGPoint ccp(float x, float y)
	{
		return new CGPoint(x, y);
	}

	public static CGPoint CGPointMake(float x, float y)
	{
		return new CGPoint(x, y);
	}

	public static CGPoint ccAdd(CGPoint a, CGPoint b)
	{
		return new CGPoint(a.x + b.x, a.y + b.y);
	}

	public static CGPoint CGPointAdd(CGPoint a, CGPoint b)
	{
		return ccAdd(a, b);
	}

	public static CGPoint ccpMult(CGPoint p, float factor)
	{
		return new CGPoint(p.x * factor, p.y * factor);
	}

	public static float ccpDistance(CGPoint a, CGPoint b)
	{
		return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
	}
}
