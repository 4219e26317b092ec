using UnityEngine;

/// <summary>
/// Turns each wheel about its local X axis by how far it moved since the last frame, so the wheels
/// roll with the vehicle.
/// </summary>
public class Nick_move : MonoBehaviour {
	public GameObject Whell_L; // левое колесо
	public GameObject Whell_R; // правое колесо
	public GameObject Whell_C; // центральное колесо

	Vector3 posW_L; // текущая позиция левого колеса
	Vector3 posW_R; // -//- правого
	Vector3 posW_C; // -//- центрального

	private float fDistL;// дистанция пройденная за кадр левым колесом
	private float fDistR;//-//- правым
	private float fDistC;//-//- центральным

	private float fRot_L; // для левого колеса
	private float fRot_R; // для правого колеса
	private float fRot_C; // для центрального колеса

	public float Speed = 105f;	// изменение скорости поворота бокового колеса
	public float Speed2 = 200f;	// изменение скорости поворота центрального колеса

	/// <summary>
	/// All three wheel references must be assigned before Start, since the positions are read here
	/// without checks.
	/// </summary>
	void Start () {
		// присваиваем начальные значения переменным перед циклом кадров
		posW_L = Whell_L.transform.position;
		posW_R = Whell_R.transform.position;
		posW_C = Whell_C.transform.position;
	}
	
	void Update () {
		// измеряе расстояние пройденное колесом между кадрами
		fDistL = Vector3.Distance (Whell_L.transform.position, posW_L);
		float f1_L; //переменная для проверки направления вращения колеса
		// проверка направления движения для левого колеса и соответссвующий поворот
		f1_L = Whell_L.transform.position.x - posW_L.x + (Whell_L.transform.position.y - posW_L.y)+ (Whell_L.transform.position.z - posW_L.z);
		// For example, 0.02 units of travel at Speed 105 gives 2.1 degrees this frame.
		if (f1_L > 0) { fRot_L = fDistL * Speed; Whell_L.transform.Rotate(-fRot_L, 0,0);}
		if (f1_L < 0) { fRot_L = fDistL * Speed; Whell_L.transform.Rotate(fRot_L,0,0);}

		// измерение расстояния пройденного правым колесом между кадрами
		fDistR = Vector3.Distance (Whell_R.transform.position, posW_R);
		float f1_R; // проверка напрвления вращения правого колеса
		f1_R = Whell_R.transform.position.x - posW_R.x + (Whell_R.transform.position.y - posW_R.y)+ (Whell_R.transform.position.z - posW_R.z);
		if (f1_R > 0) { fRot_R = fDistR * Speed; Whell_R.transform.Rotate(-fRot_R, 0,0);}
		if (f1_R < 0) { fRot_R = fDistR * Speed; Whell_R.transform.Rotate(fRot_R,0,0);}

		// измерение расстояния пройденного центральным колесом между кадрами
		fDistC = Vector3.Distance (Whell_C.transform.position, posW_C);
		float f1_C; 		// проверка напрвления вращения центрального колеса при движении
		f1_C = Whell_C.transform.position.x - posW_C.x + (Whell_C.transform.position.y - posW_C.y)+ (Whell_C.transform.position.z - posW_C.z);
		// The centre wheel uses Speed2, so it spins at a different rate from the side wheels for
		// the same distance.
		if (f1_C > 0) { fRot_C = fDistC * Speed2; Whell_C.transform.Rotate(-fRot_C, 0,0);}
		if (f1_C < 0) { fRot_C = fDistC * Speed2; Whell_C.transform.Rotate(fRot_C,0,0);}
		//в конце цикла присваиваем реализованное значение позиций колес

		posW_L = Whell_L.transform.position;
		posW_R = Whell_R.transform.position;
		posW_C = Whell_C.transform.position;
	}
}
