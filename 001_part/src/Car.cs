/*
 * Plain serializable record of one car's stored state, covering grade, levels, experience,
 * purchase status, four stat levels and best score.
 */
using System;

[Serializable]
public class Car
{
	public int grade;
	public int level;
	public int xlevel;
	public int exp;
	public int expTotal;
	public int purchased;
	public int lvSpeed;
	public int lvBattery;
	public int lvTire;
	public int lvMotor;
	public int bestScore;
	public int reserv0;
	public int reserv1;
	public int reserv2;
	public int reserv3;
	public int reserv4;
}
