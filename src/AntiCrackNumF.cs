/// <summary>
/// Stores a float as a whole number of thousandths, truncated toward zero, in a public int field
/// and in 32 copies, each offset by a random guardian from Tool.getRandomInt(100000,1000000) with a
/// random sign. setValue(2.5f) stores 2500 and re-encodes every copy with fresh guardians, and
/// getValue divides by 1000. When any copy disagrees with the field, getValue tallies the decoded
/// copies, re-stores the most frequent one and returns it.
/// </summary>
public class AntiCrackNumF{
	public const int LEVEL=32;
	private int[] guardianCode=new int[LEVEL];
	private int[] maskCode=new int[LEVEL];
	private int[] value_weight=new int[LEVEL];
	private float[] value_test=new float[LEVEL];
	public int value;
	public AntiCrackNumF():this(0f){
	}
	public AntiCrackNumF(float value){
		resetGuardian();
		setValue(value);
	}
	private void resetGuardian(){
		for(int i=0;i<guardianCode.Length;i++){
			guardianCode[i]=(Tool.getRandomBool()?1:-1)*Tool.getRandomInt(100000,1000000);
		}
	}
	public void setValue(float value){
		this.value=(int)(value*1000);
		resetGuardian();//应对帧数异常
		for(int i=0;i<maskCode.Length;i++){
			maskCode[i]=guardianCode[i]+this.value;
		}
	}
	public void addValue(float value){
		// The current value is rebuilt from thousandths before adding, so an addition under 0.001
		// is lost: 0 plus 0.0005 is 0.5 thousandths, which truncates back to 0.
		setValue(this.value/(float)1000+value);
	}
	public void subValue(float value){
		setValue(this.value/(float)1000-value);
	}
	public float getValue(){
		bool isError=false;
		for(int i=0;i<guardianCode.Length;i++){
			if(this.value!=(maskCode[i]-guardianCode[i])){
				isError=true;
				break;
			}
		}
		if(isError){
			// A fixed sentinel marks unused tally slots.
			int base_testValue=-123456789;
			for(int i=0;i<value_test.Length;i++){
				value_test[i]=base_testValue;
				value_weight[i]=0;
			}
			bool isHaveIt=false;
			float tempValue=0;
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
			for(int i=0;i<value_weight.Length-1;i++){
				if(value_weight[i+1]>value_weight[level]){
					level=i+1;
				}
			}
			float realValue=value_test[level];
			
			// The copies hold thousandths, so the chosen one is scaled back before setValue.
			setValue(realValue/(float)1000);
			return this.value/(float)1000;
		}
		return this.value/(float)1000;
	}
	
	
	public string toString(){
		return ""+getValue();
	}
	
	public int getIntValue(){
		// Truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
		return (int)getValue();
	}
}
