using System.Collections.Generic;

namespace GALRIRO.helpClasses
{
    class TransfilElements
    {
        public IList<R_Post> Child_R_Posts { get; set; }
        public IList<L_Post> Child_L_Posts { get; set; }
        public IList<I_Post> Child_I_Posts { get; set; }

        public TransfilElements()
        {
            Child_R_Posts   = new List<R_Post>();
            Child_L_Posts   = new List<L_Post>();
            Child_I_Posts   = new List<I_Post>();
        }

        /// <summary>
        /// Records are appended in call order, so the list keeps the order in which lines were
        /// read.
        /// </summary>
        public int addR_Post(string sTransrad)
        {
            R_Post r_Post   = new R_Post(sTransrad);
            Child_R_Posts.Add(r_Post);
            return r_Post.Id;
        }

        public void addR_Post(R_Post r_Post)
        {
            Child_R_Posts.Add(r_Post);
        }

        public int addL_Post(string sTransrad)
        {
            L_Post l_Post = new L_Post(sTransrad);
            Child_L_Posts.Add(l_Post);
            return l_Post.Id;
        }

        public void addL_Post(L_Post l_Post)
        {
            Child_L_Posts.Add(l_Post);
        }

        public int addI_Post(string sTransrad)
        {
            I_Post i_Post    = new I_Post(sTransrad);
            Child_I_Posts.Add(i_Post);
            return i_Post.Id;
        }

        public void addI_Post(I_Post i_Post)
        {
            Child_I_Posts.Add(i_Post);
        }
     }
}
