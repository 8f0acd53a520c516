/*
 * Builds a read-only buff from a dictionary, reading values by fixed keys through GenericHelper;
 * the properties only expose what the constructor stored.
 */
using System;
using System.Collections.Generic;

namespace BazaarBattle.UnityClient
{
	public class mPlayerBuff
	{
		private string 					instanceID;
		private int 					skillType;
		private int 					numberOfInstances;
		private int 					modifier;
		private string 					buffType;
		private bool 					appliedInCurrentStep;
		private int 					originalInstanceCount;

		public mPlayerBuff(Dictionary<string,object> dict)
		{
			instanceID = GenericHelper.GetString("i3116", dict);
			numberOfInstances = GenericHelper.GetInt("i3095", dict);
			// The raw integer is converted by GenericHelper.GetSkillType before it is kept.
			skillType = GenericHelper.GetSkillType(GenericHelper.GetInt("i3100", dict));
			String type = GenericHelper.GetString("i3175", dict);
			// The flag is true only when the type string equals "5002" exactly; any other value
			// leaves it false.
			if(type.Equals("5002"))
			{
				appliedInCurrentStep = true;
			}
			else
			{
				appliedInCurrentStep = false;
			}
			originalInstanceCount = GenericHelper.GetInt("i3177", dict);
		}
		#region public member variables

		public string 					InstanceID { get { return instanceID; } }
		public int 						SkillType { get { return skillType; } }
		public int 						NumberOfInstances { get { return numberOfInstances; } }
		public int 						Modifier { get { return modifier; } }
		public string 					BuffType { get { return buffType; } }
		public bool 					AppliedInCurrentStep { get { return appliedInCurrentStep; } }
		public int 						OriginalInstanceCount { get { return originalInstanceCount; } }
		
		#endregion
	}
}
