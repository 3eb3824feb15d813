/// <summary>
/// Holds an int both in a plain field and as 32 encoded copies, each being the value plus its own
/// random guardian offset. Every setValue draws fresh guardians and re-encodes all copies. getValue
/// returns the field when every copy decodes to it. Otherwise it tallies the decoded copies,
/// re-stores the most frequent value through setValue and returns it, so a change to the field
/// alone, or to a minority of copies, is undone.
/// </summary>
public class AntiCrackNum{
	public const int LEVEL=32;
	private int[] guardianCode=new int[LEVEL];
	private int[] maskCode=new int[LEVEL];
	private int[] value_weight=new int[LEVEL];
	private int[] value_test=new int[LEVEL];
	private int value;
	public AntiCrackNum():this(0){
	}
	public AntiCrackNum(int value){
		resetGuardian();
		setValue(value);
	}
	private void resetGuardian(){
		for(int i=0;i<guardianCode.Length;i++){
			guardianCode[i]=(Tool.getRandomBool()?1:-1)*Tool.getRandomInt(100,1000);
		}
	}
	public void setValue(int value){
		this.value=value;
		resetGuardian();//应对帧数异常
		for(int i=0;i<maskCode.Length;i++){
			maskCode[i]=guardianCode[i]+value;
		}
	}
	public void addValue(int value){
		setValue(this.value+value);
	}
	public void subValue(int value){
		setValue(this.value-value);
	}
	public int getValue(){
		bool isError=false;
		for(int i=0;i<guardianCode.Length;i++){
			if(this.value!=(maskCode[i]-guardianCode[i])){
				isError=true;
				break;
			}
		}
		if(isError){
			// The negative random sentinel marks tally slots that are still free.
			int base_testValue=-Tool.getRandom(128);
			for(int i=0;i<value_test.Length;i++){
				value_test[i]=base_testValue;
				value_weight[i]=0;
			}
			
			
			bool isHaveIt=false;
			int tempValue=0;
			for(int i=0;i<maskCode.Length;i++){
				isHaveIt=false;
				tempValue=maskCode[i]-guardianCode[i];
				for(int k=0;k<value_test.Length;k++){
					if(tempValue==value_test[k]){
						value_weight[k]++;
						isHaveIt=true;
						break;
					}
				}
				if(!isHaveIt){
					for(int k=0;k<value_test.Length;k++){
						if(base_testValue==value_test[k]){
							value_test[k]=tempValue;
							value_weight[k]++;
							break;
						}
					}
				}
			}
			
			int level=0;
			// Only a strictly larger weight moves level, so ties keep the lower slot. Example:
			// copies decoding 31 times to 5 and once to 9 give weights 31 and 1, and 5 is
			// restored.
			for(int i=0;i<value_weight.Length-1;i++){
				if(value_weight[i+1]>value_weight[level]){
					level=i+1;
				}
			}
			int realValue=value_test[level];
			
			setValue(realValue);
			return this.value;
		}
		return this.value;
	}
	
	public string toString(){
		return ""+getValue();
	}
}
