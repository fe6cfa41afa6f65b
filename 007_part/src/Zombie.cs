using UnityEngine;

public class Zombie : EnemigoDefault
{
    //Atributos principales
    [Header("Atributos principales")]
    public Rigidbody2D _rb;
    public Collider2D _col;
    public Animator _anim;

    //Atributos de personaje
    [Header("Atributos de personaje")]
    public float _vel;

    //Atributos de direccion
    [Header("Atributos de direccion")]
    public int _dir;

    //Atributos de Armas
    [Header("Atributos de Armas")]
    public Transform _punto;


    //ContadorAtaque
    public float _minContador;
    public float _maxContador;

    //Llamamos a la propiedad del script padre
    public override int _Dir{
        get{ return _dir; } 
        set{ _dir = value; } 
    }

    //Metodo que gira los sprites del zombie y de la direccion del raycast
    public override void Girar()
    {
        // A 180 degree turn around Y mirrors the sprite and child points, and _dir flips sign to
        // match.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + 180, 0);
        _dir *= -1;
    }

    //Metodo que sobreescribe el metodo mover
    public override void mover(int dir)
    {
        // Maps _vel from 1..100 to 0..9; _vel 50 gives 49*9/99, about 4.45 units per second, times
        // dir.
        _rb.velocity = new Vector2(dir * Util.scale(1, 100, 0, 9, _vel), _rb.velocity.y);
    }

    public override int getDir()
    {
        return _dir;
    }

    public override void setDir(int dir)
    {
        _dir = dir;
    }
}
