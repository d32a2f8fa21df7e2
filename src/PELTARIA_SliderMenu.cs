/*
 * Turns a ScrollRect's content children into snapping pages for the boss map slider. InitSnap must
 * run first; until IsInitialized is set, Update and OnEndDrag do nothing. InitSnap lays out the
 * pages, computes each page's snap position and jumps to the room's current boss map. Drag
 * callbacks time the swipe and either step one page or lerp to the nearest page. Each frame Update
 * moves the content toward the lerp target. It also grows the focused page, shrinks nearby pages
 * and deactivates far pages through their ItemMapBossController.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//This script needs to be on a gameobject that has a RectTransform
		public class PELTARIA_SliderMenu : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler // required interface when using the OnEndDrag method
		{    
		
			//These variables are set from within the inspector - there are just basic comments for each to what it does
			[Tooltip("Set canvas")]       public CanvasScaler canvas; 
			/// <summary>
			/// Being private, startingPage is not set in the inspector; InitSnap reads it from
			/// roomModel.currMapBossId.
			/// </summary>
			[Tooltip("Set starting page index - starting from 0")]
			private int startingPage;
		
			//Buttons on this slider
			[Tooltip("Button to go to the previous page (optional)")]     public GameObject prevButton;
			[Tooltip("Button to go to the next page (optional)")]     public GameObject nextButton;
		
			[Tooltip("Threshold time for fast swipe in seconds")]     public float fastSwipeThresholdTime = 0.3f;
			[Tooltip("Threshold time for fast swipe in (unscaled) pixels")]      public int fastSwipeThresholdDistance = 100;
			[Tooltip("How fast will page lerp to target position")]      public float decelerationRate = 1000f;
		
			public int SlidesInView;
		
			public float Element_Width;
			public float Element_Height;
			public float Element_Margin; // < 0, Space is required.
			public float Element_Scale;             // Slide Zoom(Scale) Size
			public float Transition_In;       // Adjectment value for the size of the zoomed slide.
			public float Transition_Out;      // Adjectment value for the size of the reduced slide.
		
			/// <summary>
			/// This is the upper bound of drag distance that still counts as a fast swipe;
			/// SetPagePositions sets it to one element's width or height.
			/// </summary>
			private int _fastSwipeThresholdMaxLimit;
		
			private ScrollRect _scrollRectComponent;
			private RectTransform _scrollRectRect;
			private RectTransform _container;                                  // Our Content Transform Size
		 
			//Set these variables/components in code
			private bool _horizontal;                                         // Slider : is it horizontal or vertical?
			private int _pageCount;                                           // Page(slide) Count
			private int _currentPage;                                         // Current Page(slide) Number
		
			//Lerping
			private bool _lerp;                          // Am I lerping? (true = slider is moving to _lerpTo)
			private Vector2 _lerpTo;
			private List<Vector2> _pagePositions = new List<Vector2>();       // What are the page positions/anchors
		
			//Dragging
			private bool _dragging;
			private float _timeStamp;
			private Vector2 _startPosition;

			private Vector2 _beginPos;
			private Vector2 _currPoint;

			private List<GameObject> _lstPage = new List<GameObject>(); // List Page
			public bool IsInitialized;

			float time;
		
			public void InitSnap()
			{
				if (canvas) {
					// When a CanvasScaler is assigned, it is forced to a 1136x640 reference that
					// matches on width, since matchWidthOrHeight is 0.
					if (canvas.referenceResolution != new Vector2 (1136f, 640)) {
						canvas.referenceResolution = new Vector2 (1136f, 640);
					}
					canvas.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
					canvas.matchWidthOrHeight = 0f;
				}
		
				_scrollRectComponent = GetComponent<ScrollRect> ();
				_scrollRectRect = GetComponent<RectTransform> ();
				_container = _scrollRectComponent.content;
				_pageCount = _container.childCount;
				_currentPage = 0;
				startingPage = UserModel.getInstance ().roomModel.currMapBossId;
		
				// A ScrollRect set to both directions, or to neither, is treated as horizontal.
				if (_scrollRectComponent.horizontal && !_scrollRectComponent.vertical)_horizontal = true;
				else if (!_scrollRectComponent.horizontal && _scrollRectComponent.vertical)_horizontal = false;
				else _horizontal = true;
		
				SetPagePositions();
				SetPage (startingPage);
		
				// The buttons step one page at a time through LerpToPage, which also hides them at
				// either end.
				if (nextButton)nextButton.GetComponent<Button>().onClick.AddListener(() => {NextScreen();});
				if (prevButton) prevButton.GetComponent<Button>().onClick.AddListener(() => {PreviousScreen();});

				IsInitialized = true;

		
			}
		
			
			
			void Update ()
			{
				if (IsInitialized) {
					if (_lerp)
					{
						// The lerp factor is capped at 1. With the default rate of 1000 and a
						// 0.016 s frame it is 16, which clamps to 1, so the content reaches the
						// target in one frame.
						float decelerate = Mathf.Min(decelerationRate * Time.deltaTime, 1f);
						_container.anchoredPosition = Vector2.Lerp (_container.anchoredPosition, _lerpTo, decelerate);
						// A squared distance below 0.25 means within 0.5 units; the position is
						// then snapped exactly and scroll velocity is cleared.
						if (Vector2.SqrMagnitude(_container.anchoredPosition - _lerpTo) < 0.25f)
						{
							_container.anchoredPosition = _lerpTo;
							_lerp = false;
							_scrollRectComponent.velocity = Vector2.zero;   //Stop all movement so the scroll view doesn't keep scrolling after the lerp is finished
						}
					}
		
					// While dragging, the page under the content position is enlarged; otherwise
					// the committed current page is.
					if (_dragging) {
						SetScalePage (GetNearestPage ());
					} else {
						SetScalePage(_currentPage);
					}

				}

			}
		
			void SetPagePositions()
			{
				//This function sets the target slider positions for each page
		
				if (_horizontal) {
					// The swipe limit is one element in the scroll direction, so a drag longer
					// than a page falls back to nearest-page snapping.
					_fastSwipeThresholdMaxLimit = (int)Element_Width;
				} else {
					_fastSwipeThresholdMaxLimit = (int)Element_Height;
				}
						
				_pagePositions.Clear();
				for (int i = 0; i < _pageCount; i++)
				{
					RectTransform child = _container.GetChild (i).GetComponent <RectTransform> ();
					child.GetComponent<RectTransform> ().sizeDelta = new Vector2 (Element_Width, Element_Height);
					// Child i sits at x = (2i+3)(W/2+M). With W 200 and M 10, child 0 is at 330
					// and child 1 at 550, so pages are W+2M apart.
					child.GetComponent<RectTransform> ().localPosition = new Vector3 ((i * 2 + 3) * Element_Width / 2f + (i * 2 + 3) * Element_Margin, 0f, 10f);
					child.transform.localScale = new Vector2(Element_Scale, Element_Scale);
					_lstPage.Add(child.gameObject);
				}

				for(int i = 0; i < _pageCount; i ++ ){
					// The offset is (child0.x - (W/2+M)) * i, negated. In the example above, page
					// i snaps to x = -220i. Snap positions vary only along x.
					Vector2 pos = new Vector2((_container.GetChild(0).GetComponent<RectTransform> ().localPosition.x - ( Element_Width / 2f + Element_Margin)) * i, 0f);
					_pagePositions.Add(-pos);
				}

				// The content is sized for two extra slots. Five pages of 200 with margin 10 give
				// a width of 7 * 220 = 1540.
				_container.GetComponent<RectTransform> ().sizeDelta = new Vector2( (_pageCount + 2)* (Element_Width + 2 * Element_Margin), Element_Height);
			}

			public void SetPage (int aPageIndex)
			{
				// With no pages this does nothing. Otherwise the index is clamped and the jump is
				// instant, with no lerp and no update to the buttons.
				if (_pageCount > 0) {
					aPageIndex = Mathf.Clamp (aPageIndex, 0, _pageCount - 1);
					_container.anchoredPosition = _pagePositions [aPageIndex];
					_currentPage = aPageIndex;
				}
				
			}

			public void LerpToPage (int aPageIndex)
			{
				aPageIndex = Mathf.Clamp (aPageIndex, 0, _pageCount - 1);
				_lerpTo = _pagePositions [aPageIndex];
				_lerp = true;
				_currentPage = aPageIndex;
				// The next button is hidden on the last page and the previous button on the first.
				if(nextButton){
					if(_currentPage == _pageCount - 1){
						nextButton.SetActive(false);
					}else{
						nextButton.SetActive(true);
					}
				}
				if(prevButton){
					if(_currentPage == 0){
						prevButton.SetActive(false);
					}else{
						prevButton.SetActive(true);
					}
				}
			}
			void NextScreen()
			{
			LerpToPage(_currentPage + 1);
			} 
			
			void PreviousScreen()
			{
			LerpToPage(_currentPage - 1);
			}
			
			private int GetNearestPage()
			{ 
				 //Based on the unity documentation implementation
				Vector2 currentPosition = _container.anchoredPosition;
				
				float distance = float.MaxValue;
				int nearestPage = _currentPage;
				
				// A full scan by squared distance; on a tie the lower index wins. With no
				// positions, the current page is returned.
				for (int i = 0; i < _pagePositions.Count; i++)
				{ 
					float testDist = Vector2.SqrMagnitude(currentPosition - _pagePositions[i]);
					if (testDist < distance)
					{
						distance = testDist;
						nearestPage = i;
					}
				}
				return nearestPage;
			}
		
			public void OnBeginDrag(PointerEventData aEventData)
			{
				// The real drag start is deferred to the first OnDrag, which records the time and
				// position once.
				_dragging = false;
			}
		
			public void OnDrag(PointerEventData aEventData)
			{
				if (!_dragging)
				{
					_dragging = true;
					// Unscaled time makes the swipe timing independent of Time.timeScale.
					_timeStamp = Time.unscaledTime;
					
					if (IsInitialized) {
						_startPosition = _container.anchoredPosition;
					}
				}
			}
		
			public void OnEndDrag(PointerEventData aEventData)
			{
				if (IsInitialized) {
					//When swipes occur, check if the calculated values are in range
					float difference ;
		
					if (_horizontal) {
						// A positive difference means the content moved left (or, when vertical,
						// in the sign used here), which leads to the next page.
						difference = _startPosition.x - _container.anchoredPosition.x;
					} else {
						difference = -(_startPosition.y - _container.anchoredPosition.y);
					}
		
					// A fast swipe needs all three: under 0.3 s, more than 100 units and less than
					// one element. With W 200, a 150-unit drag in 0.2 s steps one page, while a
					// 250-unit drag snaps to the nearest page.
					if (Time.unscaledTime - _timeStamp < fastSwipeThresholdTime &&
						Mathf.Abs (difference) > fastSwipeThresholdDistance && Mathf.Abs (difference) < _fastSwipeThresholdMaxLimit) {
						if (difference > 0) {
							NextScreen ();
						} else {
							PreviousScreen ();
						}
					} else {
						LerpToPage (GetNearestPage ());
					}
				}

				_dragging = false;
			}
		
			//Only scale the scroll area content, this is the heavy method of applying a deformation.
			private void SetScalePage(int index)
			{
				for (int i = 0; i < _lstPage.Count; i++) {	
					ItemMapBossController item = _lstPage[i].GetComponent<ItemMapBossController>();
					// Each page is expected to carry ItemMapBossController, since isActive is set
					// before any null check.
					if(i == index)
					{
						item.isActive = true;
						if(!_lstPage[i].activeSelf)
						{
							_lstPage[i].SetActive(true);
							if(item != null)
							{
								item.ItemShow();
							}
						}
						_lstPage [i].transform.localScale = Vector2.Lerp (_lstPage [i].transform.localScale, new Vector2 (1f, 1f), Transition_Out);
					}else{
					item.isActive = false;
					{
							int j = Mathf.Abs(i - index);
							// Integer division gives the visible radius: SlidesInView 3 or 4 keeps
							// neighbours one page away, and 5 keeps two.
							if (j <= (SlidesInView - 1)/2) {
								if(!_lstPage[i].activeSelf)
								{
									_lstPage[i].SetActive(true);
									if(item != null)
									{
										item.ItemShow();
									}
								}
			
								 _lstPage[i].transform.localScale = Vector2.Lerp(_lstPage[i].transform.localScale, new Vector2(Element_Scale, Element_Scale), Transition_In);
							}else if(_lstPage[i].activeSelf){
								
									// Pages outside that radius are deactivated, so only nearby
									// pages stay active.
									_lstPage[i].SetActive(false);
								if(item != null)
								{
									item.ItemHide();
								}
							}
						}
					}
		
				}
			}
		}
