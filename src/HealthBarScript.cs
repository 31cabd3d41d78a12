using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CurrentHealth drops on each hit, and MaxHealth keeps the starting 20 as the divisor.
/// </summary>
public class HealthBarScript : MonoBehaviour
{
    public Slider HealthBarSlider;
    public float CurrentHealth { get; set; }
    public float MaxHealth { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        CurrentHealth = 20;
        MaxHealth = CurrentHealth;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            DoDamage(6);
        }
    }
    void DoDamage(float damage)
    {
        CurrentHealth -= damage;
        HealthBarSlider.value = CalculatedHealth();
        if (CurrentHealth <= 0)
        {
            Die();
        }
    }
    float CalculatedHealth()
    {
        // This gives a fraction from 0 to 1. For example, after two hits of 6: 8/20 = 0.4, so the
        // slider needs max value 1.
        return CurrentHealth / MaxHealth;
    }
    void Die()
    {
        CurrentHealth = 0;
        print("Game Is Over");
    }

}
