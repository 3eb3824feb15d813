/*
 * Static helpers for weighted random picks, screen capture to a file, and measuring text width
 * with a font that is loaded once. The random pickers all go through getRandomIndex, which draws
 * from getRandomFloat.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Tools{

	/*--------------随机--------------*/
	/*得到0f-1f的随机数*/
	public static float getRandomFloat(){
		int iMax=1000000;
		// Range with ints excludes the upper bound, so the result runs from 0.000001 to 0.999999
		// and is never 0 or 1.
		return UnityEngine.Random.Range(1,iMax)/(float)iMax;
	}

	/*取对应概率的下标*/
	public static int getRandomIndex(List<int> listnum){
		int index=0;
		int totalNum=0;
		for(int i=0;i<listnum.Count;i++){
			totalNum+=listnum[i];
		}
		float curRate=getRandomFloat();
		float curAdd=0;
		// Walks the cumulative shares until one reaches the draw. Weights 10, 30, 60 with a draw
		// of 0.35 pass 0.1 and stop at 0.4, giving index 1. An empty list or a zero total returns
		// 0.
		for(int i=0;i<listnum.Count;i++){
			curAdd+=listnum[i]/(float)totalNum;
			if(curAdd>=curRate){
				index=i;
				break;
			}
		}

		return index;
	}
	/*取1,2,3,4中的一个概率相等*/
	public static int getRandomIndexOf4(){
		// Returns 0 to 3, each with a share of 0.25.
		return getRandomIndex(new List<int>{10,10,10,10});
	}
	/*取数字对应个概率相等的序号*/
	public static int getRandomIndexOfNum(int num){
		// A num of zero or less gives an empty list, and so index 0.
		List<int> list=new List<int>();
		for(int i=0;i<num;i++){
			list.Add(10);
		}
		return getRandomIndex(list);
	}
	
	/*
 * 截图字符串：left|top|width|height分成四个参数
 * */
	public static IEnumerator CutScreenCapture(int scrX,int scrY,int width,int height,string path,PageCallBack callBack){
		yield return new WaitForEndOfFrame();  
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);  
		tex.ReadPixels(new Rect(scrX, scrY, width, height), 0, 0, true);  
		byte[] imagebytes = tex.EncodeToPNG();  //将屏幕内容生成图片  
		tex.Compress(false);  
		// Only the PNG bytes are kept, so the texture is freed.
		UnityEngine.Object.Destroy(tex);
		
		string imgPath=string.Empty;
		// A null path falls back to a fixed folder and a millisecond-timestamp file name.
		if(path==null){
			imgPath="e:/screencapture/"+Tool.currentTimeMillis()+".png";
		}else{
			imgPath=path;
		}
		FileHandler file=new FileHandler(imgPath);
		if(!file.exist()){
			file.create();
		}
		file.write(imagebytes);
		
		if(callBack!=null){
			callBack();
		}
	}


	private static Font font;
	/**
	 * 获取字符串显示宽度
	 * @param str 待检测的字符串
	 * @param fontSize 字体大小
	 * @return 返回-1表示出错
	 */
	public static int getStrWidth(string text, int fontsize){
		if(font==null){
			font = Resources.Load<Font>("Font/font/HOBOSTD");
		}
		// Requesting the glyphs first gives GetCharacterInfo data for them. The width is the sum
		// of each character's advance at fontsize.
		font.RequestCharactersInTexture(text,fontsize,FontStyle.Normal);    
		CharacterInfo characterInfo;
        int width=0;
		for (int i=0;i<text.Length ;i++ ) {
			font.GetCharacterInfo(text[i] ,out characterInfo,fontsize);  
			width+=characterInfo.advance;
		}
		return width;
	}


	
	
}
