/*
 * Root runs a standalone loop: Start() initializes ColumnCache, and each Update() takes a column
 * from it every TimeInterval seconds at GenPoint. It then slides ColumnGroup's children left at
 * Speed and puts away those past EndPoint. Jumper sets a fixed 2D velocity when Space is pressed.
 */
using UnityEngine;

public class Root : MonoBehaviour
{
  	public CacheGroup ColumnCache;
	public Transform ColumnGroup;
	public Transform GenPoint;
	public Transform EndPoint;
	public Proto ColumnPrefab;

	float TimeLeft;
	float TimeInterval = 0.5f;
	float Speed = 4f;

	void Start()
	{
		ColumnCache.initialize();
	}

	void Update()
	{
		generateObstacles();
		moveObstacles();
	}

	void generateObstacles()
	{
		// TimeLeft starts at 0, so the first column appears on the first frame.
		if (TimeLeft <= 0f)
		{
			GameObject obj = ColumnCache.get();
			obj.transform.position = GenPoint.position;
			obj.transform.parent = ColumnGroup;
			TimeLeft = TimeInterval;
		}
		else
		{
			TimeLeft -= Time.deltaTime;
		}
	}

	void moveObstacles()
	{
		// Backwards, since putting a child away inside the loop takes it out of the group.
		for(int i=ColumnGroup.childCount-1;i>=0;i--)
		{
			Transform child = ColumnGroup.GetChild(i);
			child.Translate(-Time.deltaTime * Speed, 0f, 0f);
			if (child.transform.position.x < EndPoint.position.x)
			{
				child.gameObject.GetComponent<Proto>().putAway();
			}
		}
	}
}

public class Jumper : MonoBehaviour
{
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			rigidbody2D.velocity = new Vector2(0.2f, 4f);
		}
	}
}
