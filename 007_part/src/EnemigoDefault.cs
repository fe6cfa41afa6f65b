using UnityEngine;

/// <summary>
/// Base for enemies; defaults do nothing and return 0 or false, so subclasses must override to get
/// behaviour.
/// </summary>
public class EnemigoDefault : MonoBehaviour
{
    //Atributo y propiedad que devuelven la direccion
    public virtual int _Dir { get; set; }
    //Atributo y propiedad que devuelven si estan atacando o no
    public virtual bool _Attack { get; set; }

    //Metodo que ejecutara los giros de los enemigos
    public virtual void Girar()
    {

    }

    //Metodo que hara que sigan a nuestro personaje
    public virtual void seguir(Vector3 target)
    {
    }
    
    //Metodo que hara que se muevan
    public virtual void mover(int dir)
    {
    }

    //Metodo get de la dirección
    public virtual int getDir()
    {
        return 0;
    }

    //Metodo get de si esta atacando o no
    public virtual bool getAttack()
    {
        return false;
    }

    //Metodo set de la dirección
    public virtual void setDir(int dir)
    {
        
    }

    //Metodo set de si el personaje esta atacando
    public virtual void setAttack(bool attack)
    {
        
    }

}
