/*
 * Maps the combined star value of two bred fish to a result tier from 1 to 5 by a weighted roll.
 * Each star level from 2 to 10 has its own weight table out of 1000, and the caller uses the
 * returned tier to pick a fish of that tier.
 */
using System;
using pet;
using UnityEngine;

/// <summary>
/// 合成公式
/// </summary>
public class BreedFormula
{
	public static BreedFormula breedFormula;
		
	/// <summary>
	/// Creates the shared instance on the first call and returns that same one afterwards, though
	/// the public field can still be replaced directly.
	/// </summary>
	public static BreedFormula instance ()
	{
		if(breedFormula == null)
		{
			breedFormula = new BreedFormula();
		}
		return breedFormula;
	}

	/**
	 * 获取合成结果
	 */ 
	public int getBreedResult (int stars)
	{
		//获取随机数，计算星级
		int random = UnityEngine.Random.Range(1, 1001);
		// The roll runs from 1 to 1000 inclusive, because the integer Range excludes its upper
		// bound. Every table below sums to exactly 1000, so for stars 2 to 10 every roll lands in
		// a tier, and any other star value leaves the result at 0. For example, stars 2 with a
		// roll of 990 passes 950 and 980 but not 995, giving 3.
		int breedResult = 0; 
		if(stars == 2){
			if(random <= 950){
				breedResult = 1;
			}else if(random <= 950+30){
				breedResult = 2;
			}else if(random <= 950+30+15){
				breedResult = 3;
			}else if(random <= 950+30+15+4){
				breedResult = 4;
			}else if(random <= 950+30+15+4+1){
				breedResult = 5;
			}
		}else if(stars == 3){
			if(random <= 900){
				breedResult = 1;
			}else if(random <= 900+50){
				breedResult = 2;
			}else if(random <= 900+50+40){
				breedResult = 3;
			}else if(random <= 900+50+40+8){
				breedResult = 4;
			}else if(random <= 900+50+40+8+2){
				breedResult = 5;
			}
		}else if(stars == 4){
			if(random <= 850){
				breedResult = 1;
			}else if(random <= 850+100){
				breedResult = 2;
			}else if(random <= 850+100+30){
				breedResult = 3;
			}else if(random <= 850+100+30+17){
				breedResult = 4;
			}else if(random <= 850+100+30+17+3){
				breedResult = 5;
			}
		}else if(stars == 5){
			if(random <= 500){
				breedResult = 1;
			}else if(random <= 500+300){
				breedResult = 2;
			}else if(random <= 500+300+150){
				breedResult = 3;
			}else if(random <= 500+300+150+40){
				breedResult = 4;
			}else if(random <= 500+300+150+40+10){
				breedResult = 5;
			}
		}else if(stars == 6){
			if(random <= 350){
				breedResult = 1;
			}else if(random <= 350+400){
				breedResult = 2;
			}else if(random <= 350+400+200){
				breedResult = 3;
			}else if(random <= 350+400+200+40){
				breedResult = 4;
			}else if(random <= 350+400+200+40+10){
				breedResult = 5;
			}
		}else if(stars == 7){
			if(random <= 250){
				breedResult = 1;
			}else if(random <= 250+250){
				breedResult = 2;
			}else if(random <= 250+250+300){
				breedResult = 3;
			}else if(random <= 250+250+300+150){
				breedResult = 4;
			}else if(random <= 250+250+300+150+50){
				breedResult = 5;
			}
		}else if(stars == 8){
			if(random <= 100){
				breedResult = 1;
			}else if(random <= 100+200){
				breedResult = 2;
			}else if(random <= 100+200+400){
				breedResult = 3;
			}else if(random <= 100+200+400+200){
				breedResult = 4;
			}else if(random <= 100+200+400+200+100){
				breedResult = 5;
			}
		}else if(stars == 9){
			// From 9 stars up, tiers 1 and 2 cannot come out: the split is 40% tier 3, 40% tier 4
			// and 20% tier 5.
			if(random <= 400){
				breedResult = 3;
			}else if(random <= 400+400){
				breedResult = 4;
			}else if(random <= 400+400+200){
				breedResult = 5;
			}
		}else if(stars == 10){
			// At 10 stars the result is an even split between tiers 4 and 5.
			if(random <= 500){
				breedResult = 4;
			}else if(random <= 500+500){
				breedResult = 5;
			}
		}
		return breedResult;
	}
}
