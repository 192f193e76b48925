using RunSystem;
using UnityEngine;
using HammerHunt.GameManager;

namespace HammerHunt
{
    public class HammerHuntUnit : MonoBehaviour
    {
        /// <summary>
        /// 연출용 Animation 컴포넌트
        /// </summary>
        private UnityEngine.Animation animation;

        /// <summary>
        /// 공격 대기 모션 중 일반
        /// </summary>
        public Animation idle;

        /// <summary>
        /// 공격 대기 모션 중 킹
        /// </summary>
        public Animation idle_angry;

        /// <summary>
        /// Unity Animation에 연결된 Idle방식
        /// </summary>
        void Idle()
        {
			// Uses the component cached in Awake, so this object needs a UnityEngine.Animation;
			// the clip name comes from idle.AnimationEventString.
			animation.Play(idle.AnimationEventString);
        }

        /// <summary>
        /// 연출용 Animation을 초기화한다.
        /// </summary>
        void Awake()
        {
            animation = GetComponent<UnityEngine.Animation>();
        }

        /// <summary>
        /// 몬스터, 전사 Animation으로 비활성화
        /// </summary>
        void Hide()
        {
            // Deactivating the object stops its Update calls and its coroutines.
            gameObject.SetActive(false);
        }
		
		public HammerHuntController _hammerController;
    }
}
