/*
 * Walks a VisualObject tree in depth-first pre-order without a stack, using Parent links and two
 * cursors. It uses that walk to find the nodes that must survive pruning. Each NextNode is
 * one-shot: every GetNext call resumes from the state the previous call left and returns null once
 * the walk ends. TreeHelper walks non-terminal nodes, collects each one that has a Terminal child,
 * adds all their ancestors, and passes that set to the root's own RemoveEmptyObject.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    /// <summary>
    /// The root is always returned first. A child that fails the optional filter is skipped along
    /// with its whole subtree. The class has no reset, so each walk needs a new instance.
    /// </summary>
    public class NextNode
    {
        private VisualObject _root;
        /// <summary>
        /// The node the cursor stands on, normally the one last returned.
        /// </summary>
        private VisualObject _firstDesc;
        /// <summary>
        /// The node visited just before _firstDesc. If it is a child of _firstDesc, GetNext is
        /// climbing back up; otherwise it is moving down or sideways.
        /// </summary>
        private VisualObject _secondDesc;
        private Func<VisualObject, bool> _Func;
        public NextNode(VisualObject visualObject) : this(visualObject, null)
        {

        }

        public NextNode(VisualObject visualObject, Func<VisualObject, bool> func)
        {
            _root = visualObject;
            _Func = func;
        }
        /// <summary>
        /// Without a filter, any child counts.
        /// </summary>
        private bool HaveNeedChild(System.Collections.ObjectModel.ObservableCollection<VisualObject> children)
        {
            if (_Func == null)
            {
                return children.Count > 0;
            }
            else
            {
                return children.Any(item => _Func(item));
            }
        }
        /// <summary>
        /// Returns the first qualifying child after current, or null if current is the last one or
        /// fails the filter. For children A, B, C with B rejected, A gives C and C gives null.
        /// </summary>
        private VisualObject GetBrothersObject(System.Collections.ObjectModel.ObservableCollection<VisualObject> children, VisualObject current)
        {
            if (_Func == null)
            {
                if (current == null)
                {
                    return children.FirstOrDefault();
                }
                else
                {
                    VisualObject result = null;
                    bool query = false;

                    foreach (var item in children)
                    {
                        if (item == current)
                        {
                            query = true;
                        }
                        else
                        {
                            if (query)
                            {
                                result = item;
                                break;
                            }
                        }
                    }

                    return result;
                }
            }
            else
            {
                if (current == null)
                {
                    return children.FirstOrDefault(item => _Func(item));
                }
                else
                {
                    VisualObject result = null;
                    bool query = false;

                    foreach (var item in children)
                    {
                        if (_Func(item))
                        {
                            if (item == current)
                            {
                                query = true;
                            }
                            else
                            {
                                if (query)
                                {
                                    result = item;
                                    break;
                                }
                            }
                        }
                    }

                    return result;
                }
            }
        }
        /// <summary>
        /// Only used to detect the end: reaching the root from this child finishes the walk.
        /// </summary>
        private VisualObject GetLastBrother(System.Collections.ObjectModel.ObservableCollection<VisualObject> children)
        {
            if (_Func == null)
            {
                return children.LastOrDefault();
            }
            else
            {
                return children.LastOrDefault(item => _Func(item));
            }
        }


        /// <summary>
        /// For root R with children A (holding A1) and B, successive calls yield R, A, A1, B, then
        /// null.
        /// </summary>
        public VisualObject GetNext()
        {
            if (_firstDesc == null) //开始
            {
                _firstDesc = _root;

                return _firstDesc;
            }
            else if (_secondDesc == null)
            {
                _secondDesc = _firstDesc;
                _firstDesc = GetBrothersObject(_secondDesc.Children, null);

                return _firstDesc;
            }
            else
            {
                // We have just climbed back to a parent from child _secondDesc.
                if (_firstDesc.Children.Contains(_secondDesc))
                {
                    if (_firstDesc == _root && _secondDesc == GetLastBrother(_root.Children)) //结束
                    {
                        return null;
                    }
                    else
                    {
                        // Setting _secondDesc to this parent means the grandparent's Children
                        // contain it if we climb, so this branch runs again there.
                        var next = GetBrothersObject(_firstDesc.Children, _secondDesc);
                        _secondDesc = _firstDesc;

                        if (next == null)
                        {
                            // With no sibling left, the code climbs and recurses without returning
                            // the parent, which was already returned on the way down.
                            _firstDesc = _firstDesc.Parent;

                            return GetNext();
                        }
                        else
                        {
                            _firstDesc = next;

                            return next;
                        }
                    }
                }
                else
                {
                    if (HaveNeedChild(_firstDesc.Children) )
                    {
                        _secondDesc = _firstDesc;
                        _firstDesc = GetBrothersObject(_firstDesc.Children, null);

                        return _firstDesc;
                    }
                    else
                    {
                        // For a leaf, swapping makes the recursive call take the climbing branch.
                        // From A1, it climbs to A, finds no sibling, climbs to R, and returns B.
                        VisualObject v = _firstDesc;
                        _firstDesc = _secondDesc;
                        _secondDesc = v;
                        return GetNext();
                    }
                }
            }
        }

    }

    public class TreeHelper
    {
        /// <summary>
        /// dic works as a set with null values. Add throws on a key already present, so dic must
        /// not already hold any node found here.
        /// </summary>
        public void RemoveEmptyObject(VisualObject visualObject, Dictionary<VisualObject, object> dic)
        {
            VisualObject visualObjectTmp = null;

            //找出含有末级的对象
            NextNode nextNode = new NextNode(visualObject, item => !item.Terminal);
            // The filter keeps the walk on non-terminal nodes, so terminal children are only
            // inspected.
            while ((visualObjectTmp = nextNode.GetNext()) != null)
            {
                if (visualObjectTmp.Children.Any(item => item.Terminal))
                {
                    dic.Add(visualObjectTmp, null);
                }
            }

            //找出父级，这些父级不可以删除
            foreach (var item in dic.Keys.ToList())
            {
                // Keys were copied with ToList because the indexer below adds entries while
                // looping.
                VisualObject temp = item;
                while (temp.Parent != null)
                {
                    temp = temp.Parent;
                    // The indexer is used instead of Add because ancestors shared by several
                    // marked nodes are reached more than once.
                    dic[temp] = null;
                }
            }

            //删除对象
            visualObject.RemoveEmptyObject(dic);
        }
    }
}
