using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MaxHealth is the one that drops on each hit, and CurrentHeath keeps the starting 20 as the
/// divisor.
/// </summary>
public class HealthBarScript : MonoBehaviour
{
    public Slider HealthBarSlider;
    public float MaxHealth { get; set; }
    public float CurrentHeath { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        MaxHealth = 20;
        CurrentHeath = MaxHealth;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            DoDamage(6);
        }
    }
    void DoDamage(float MinimizeHealth)
    {
        MaxHealth -= MinimizeHealth;
        HealthBarSlider.value = CalculatedHealth();
        if (MaxHealth <= 0)
        {
            Die();
        }
    }
    float CalculatedHealth()
    {
        // This gives a fraction from 0 to 1. For example, after two hits of 6: 8/20 = 0.4, so the
        // slider needs max value 1.
        return MaxHealth / CurrentHeath;
    }
    void Die()
    {
        MaxHealth = 0;
        print("Game Is Over");
    }

}
