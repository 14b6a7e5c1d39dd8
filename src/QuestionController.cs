/*
 * A breakable question block. At Start it spawns four fragment copies under the object named
 * "ChildQuestions" at its own position. When the player collides with it, it plays a break sound
 * and spawns an item chosen by its own name. It also pulls the linked mushroom's MaxX or MinX to
 * half a unit beside the block, moves up one unit, becomes a trigger, flings the fragments and
 * destroys them with the block.
 */
using AssemblyCSharp;
using UnityEngine;

public class QuestionController : MonoBehaviour
{
	public GameObject fragment1;
	public GameObject fragment2;
	public GameObject fragment3;
	public GameObject fragment4;

	GameObject child1;
	GameObject child2;
	GameObject child3;
	GameObject child4;
	GameObject listChilds;

	public GameObject question;
	public GameObject musMonster; //nấm
	//item
	public GameObject coinItem;
	public GameObject bulletItem;
	public GameObject bootItem;
	public GameObject magnetItem;

	public GameObject heartItem;
	// Use this for initialization
	void Start()
	{
		// GameObject.Find returns null when no object has this name, and the parenting lines below
		// then throw.
		listChilds = GameObject.Find("ChildQuestions");
		//instanst fragment
		this.child1 = Instantiate(this.fragment1);
		this.child1.transform.parent = listChilds.transform;
		this.child2 = Instantiate(this.fragment2);
		this.child2.transform.parent = listChilds.transform;
		this.child3 = Instantiate(this.fragment3);
		this.child3.transform.parent = listChilds.transform;
		this.child4 = Instantiate(this.fragment4);
		this.child4.transform.parent = listChilds.transform;

		//set fragment
		this.child1.transform.position = this.gameObject.transform.position;
		this.child2.transform.position = this.gameObject.transform.position;
		this.child3.transform.position = this.gameObject.transform.position;
		this.child4.transform.position = this.gameObject.transform.position;
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		// Only the player breaks the block. Other colliding objects have no effect.
		if (other.gameObject.tag == "Player")
		{
			AudioController.Instance.QuestionBreak();
			// GenItem runs before the one-unit lift, so the item spawns at the block's original
			// position.
			this.GenItem();
			this.KillMushroom();
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 1f, this.transform.position.z);
			// Turning the collider into a trigger stops a second collision from breaking the block
			// again during its 0.3 second delay before destruction.
			GetComponent<BoxCollider2D>().isTrigger = true;
			this.DestroyAnim();
		}
	}

	void KillMushroom()
	{//hàm xử lí nấm
		// Unity's null check, so a block with no mushroom assigned skips this step.
		if (musMonster)
		{
			MushroomController control = musMonster.GetComponent<MushroomController>();//lấy điều khiển nấm
			// If the mushroom is at or left of the block, MaxX is lowered to just left of the
			// block. With the block at x = 10 and MaxX = 12, MaxX becomes 9.5.
			if (musMonster.transform.position.x <= this.transform.position.x)
			{//bên phải dấu ?
				if (this.transform.position.x < control.MaxX)
				{
					control.MaxX = this.transform.position.x - 0.5f;
				}
			}
			else if (musMonster.transform.position.x > this.transform.position.x)//bên phải
			{
				// If the mushroom is to the right, MinX is raised. With the block at x = 10 and
				// MinX = 8, MinX becomes 10.5.
				if (this.transform.position.x > control.MinX)
				{
					control.MinX = this.transform.position.x + 0.5f;
				}
			}
		}
	}

	//hàm gọi animation khi nhận va chạm
	void DestroyAnim()
	{//hàm bay 4 miếng vàng
		//lấy rigidbody của các miếng vàng
		Rigidbody2D rb1 = this.child1.GetComponent<Rigidbody2D>();
		// Each fragment prefab must carry a Rigidbody2D, otherwise these are null and the calls
		// below throw.
		Rigidbody2D rb2 = this.child2.GetComponent<Rigidbody2D>();
		Rigidbody2D rb3 = this.child3.GetComponent<Rigidbody2D>();
		Rigidbody2D rb4 = this.child4.GetComponent<Rigidbody2D>();
		rb1.gravityScale = 2f;
		// Two fragments fly high to the left and right with 300 upward force, and the other two
		// fly lower with 150.
		rb1.AddForce(new Vector2(-100f, 300f));
		rb2.gravityScale = 2f;
		rb2.AddForce(new Vector2(100f, 300f));
		rb3.gravityScale = 2f;
		rb3.AddForce(new Vector2(-100f, 150f));
		rb4.gravityScale = 2f;
		rb4.AddForce(new Vector2(100f, 150f));
		// question is removed at once, the fragments after 1 second and the block itself after 0.3
		// seconds.
		Destroy(question);//phá miếng room
		Destroy(child1, 1f);
		Destroy(child2, 1f);
		Destroy(child3, 1f);
		Destroy(child4, 1f);
		Destroy(this.gameObject, 0.3f);
	}

	//hàm gen ra những item
	void GenItem()
	{
		// The integer Random.Range excludes its upper bound, so type is 0 or 1, an even split
		// between coin and bullet. It is computed even for the named blocks.
		int type = Random.Range(0, 2);
		GameObject itemGen;
		//check tên của quetion được phá
		if (this.gameObject.name == "DestroyQuestion_Boot")
		{
			itemGen = Instantiate(bootItem);
		}
		else if (this.gameObject.name == "DestroyQuestion_Magnet")
		{
			itemGen = Instantiate(magnetItem);
		}
		else if (this.gameObject.name == "DestroyQuestion_Heart")
		{
			itemGen = Instantiate(heartItem);
		}
		else
		{
			if (type == 1)
			{
				itemGen = Instantiate(coinItem);
			}
			else
			{
				itemGen = Instantiate(bulletItem);
			}
		}

		itemGen.transform.position = this.transform.position;
		itemGen.AddComponent<Rigidbody2D>();
		// As a trigger the item can rise through the block. The item scripts make their collider
		// solid again when they touch other layers.
		itemGen.GetComponent<BoxCollider2D>().isTrigger = true;

		itemGen.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100f));
		// A 100-unit upward force with gravity scale 2 gives a short hop out of the block.
		itemGen.GetComponent<Rigidbody2D>().gravityScale = 2;//trọng lực bay
	}
}
