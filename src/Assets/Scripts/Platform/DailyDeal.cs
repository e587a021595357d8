using System;

// A weapon offered on one day of the year, at price gems (half price when price is 0).
[Serializable]
public class DailyDeal
{
    public int day_of_the_year;
    public string weapon_name;
    public int price;
}
