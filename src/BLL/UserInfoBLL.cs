/*
 * Connects the user screens to the UserInfo entity. Each public method calls one UserInfo database
 * method, wraps the result in a list, and raises one of four static events. Because the events are
 * static, a listener subscribed once hears results from every UserInfoBLL instance. Search results
 * are broadcast even when empty. Insert, update and delete broadcasts skip empty lists, and a
 * delete is broadcast only when the entity reports success.
 */
using System.Collections.Generic;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;

namespace NtripCaster.BLL
{
    class UserInfoBLL
    {
        #region 事件及相关方法
        public delegate void UserSearched(List<UserInfo> list);
        public delegate void UserInserted(List<UserInfo> list);
        public delegate void UserUpdated(List<UserInfo> list);
        public delegate void UserDeleted(List<IDBGetWriteStr> list);

        public static event UserSearched AllSearchedHandler;
        public static event UserInserted InsertedHandler;
        public static event UserUpdated UpdatedHandler;
        public static event UserDeleted DeletedHandler;

        #endregion
        public void SelectAllUser()
        {
            UserInfo userEntity = new UserInfo();
            List<UserInfo> listUser = userEntity.SelectAllUser();

            this.BroadcastSearchedEvent(listUser);
        }


        /// <summary>
        /// A null list from the query means no broadcast; an empty list is broadcast so the view
        /// is cleared.
        /// </summary>
        public void SelectUserByPerfix(string strPerfix)
        {
            UserInfo userEntity = new UserInfo();
            List<UserInfo> list =  userEntity.SelcetUserByPerfix(strPerfix);
            if (list == null)
            {
                return;
            }
            this.BroadcastSearchedEvent(list);
        }

        /// <summary>
        /// 插入一个对象，并将其存储至数据库，
        /// 然后发出事件。
        /// </summary>
        /// <param name="user"></param>
        public void InsertSingleUser(UserInfo user)
        {

            // The database write runs before the broadcast, so if it throws, no event fires.
            user.InsertSingleUser();

            List<UserInfo> lisUser = new List<UserInfo>();
            lisUser.Add(user);


            // The inserted object is sent alone in a one-element list, so the list reaching the
            // count check below is never empty.
            this.BroadcastInsertedEvent(lisUser);

            
        }

       

        public void UpdateUserInfo(UserInfo user)
        {
            user.UpdateUserInfo();

            List<UserInfo> lisUser = new List<UserInfo>();
            lisUser.Add(user);
             this.BroadcastUpdatedEvent(lisUser);
            
        }

        public void FindUserById(int id)
        {
            UserInfo user = new UserInfo();
            // The event carries exactly one object, whatever SelectSingleUser put into it.
            user.SelectSingleUser(id);

            List<UserInfo> list = new List<UserInfo>();
            list.Add(user);
            this.BroadcastSearchedEvent(list);
        }

        public void DeleMutiUserById(List<IDBGetWriteStr> list)
        {
            UserInfo userEntity = new UserInfo();
            bool bRet=userEntity.DeleMutiUserById(list);
            // Listeners get the same list that was passed in, and only after the multi-row delete
            // returns true.
            if (bRet == true)
            {
                this.BroadcastDeleteEvent(list);
            }
            
        }
        public void SearchUserByNamePrefix(string NamePrefix)
        {
        }


        #region 事件广播方法

        /// <summary>
        /// Empty results are broadcast too, so listeners learn that a search found nothing.
        /// </summary>
        private void BroadcastSearchedEvent(List<UserInfo> list)
        {
            // The null check skips the raise when nobody has subscribed, because raising an event
            // with no subscribers throws a NullReferenceException.
            if (AllSearchedHandler != null)
            {
                UserInfoBLL.AllSearchedHandler(list);
            }
            
        }

        public void BroadcastInsertedEvent(List<UserInfo> list)
        {
           
            // This method is public, so outside callers may pass an empty list; such a list is
            // dropped here rather than sent to listeners.
            if (list.Count == 0)
            {
                return;
            }
            
            if (InsertedHandler != null)
            {
                UserInfoBLL.InsertedHandler(list);
            }
           
        }

        public void BroadcastUpdatedEvent(List<UserInfo> list)
        {
            if (list.Count == 0)
            {
                return;
            }
            if (UpdatedHandler != null)
            {
                UserInfoBLL.UpdatedHandler(list);
            }
            
        }

        public void BroadcastDeleteEvent(List<IDBGetWriteStr> list)
        {   
            if (list.Count == 0)
            {
                return;
            }
            if (DeletedHandler != null)
            {
                UserInfoBLL.DeletedHandler(list);
            }
            
        }


        #endregion

    }
}
