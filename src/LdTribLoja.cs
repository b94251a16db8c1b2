/*
 * Keeps one ld-trib-loja record, keyed by the integer CodSitTrib, in step across two tables.
 * Writes go first to pub.[ld-trib-loja] through a new dba.DbAcessoProgress, with the SQL built as
 * text. They then go to ldp_ld_trib_loja through the shared dba.DbAcesso, with named parameters.
 * Callers set the four properties, call Incluir, Modificar or Excluir, and read Erro when false
 * comes back. Modificar needs the cache filled with a row by Localizar or Pesquisa first.
 * Localizar reads by CodSitTrib and copies the first row into the properties.
 */
using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
        /// <summary>
        /// Holds the key, CodSitTrib, the three data columns, the error list and the cached query
        /// result, all shared by the methods of one instance.
        /// </summary>
        public class LdTribLoja
	{

                /// <summary>
                /// Scratch text for the statement being built; every method overwrites it before
                /// use.
                /// </summary>
                string Sql              = "";

                /// <summary>
                /// One DbAcesso serves every method of an instance; its parameters are added with
                /// addParam right before each execQueryUpdate call.
                /// </summary>
                dba.DbAcesso dbAcess            = new dba.DbAcesso();
                /// <summary>
                /// Result of the last Localizar or Pesquisa; Validar reads it for "mod", and
                /// CarregaAtributos copies its first row into the properties.
                /// </summary>
                DataSet DsLdTribLoja            = new DataSet();
                /// <summary>
                /// Messages from the last operation. Incluir, Modificar, Excluir, Localizar and
                /// Pesquisa all clear it first.
                /// </summary>
                ArrayList Erros                 = new ArrayList();
                Util.Funcoes Funcoes            = new Util.Funcoes();

                /// <summary>
                /// Numbers start at zero and strings at "" rather than null, so an unset TipoTrib
                /// or DescSitTrib is written as an empty string. An unset key makes Validar("add")
                /// and Localizar look for code 0.
                /// </summary>
                private int _CodSitTrib                         = 0;
                private int _PercSitTrib                        = 0;
                private string _TipoTrib                        = "";
                private string _DescSitTrib                     = "";


                /// <summary>
                /// Written to [Tipo-Trib] and TipoTrib; not part of any WHERE clause.
                /// </summary>
                public string TipoTrib
                {
                                set
                                {
                                                _TipoTrib=value;
                                }
                                get
                                {
                                                return _TipoTrib;
                                }
                }


                public string DescSitTrib
                {
                                set
                                {
                                                _DescSitTrib=value;
                                }
                                get
                                {
                                                return _DescSitTrib;
                                }
                }


                /// <summary>
                /// The key: every WHERE clause and the duplicate check in Validar use this value.
                /// Being an int, it goes into the text SQL unquoted.
                /// </summary>
                public int CodSitTrib
                {
                                set
                                {
                                                _CodSitTrib=value;
                                }
                                get
                                {
                                                return _CodSitTrib;
                                }
                }


                /// <summary>
                /// An int, so it goes into the text SQL unquoted; 18 is written as 18.
                /// </summary>
                public int PercSitTrib
                {
                                set
                                {
                                                _PercSitTrib=value;
                                }
                                get
                                {
                                                return _PercSitTrib;
                                }
                }

                /// <summary>
                /// Hands out the list itself. After a failed pub write it is the DbAcessoProgress
                /// object's Erro list, because the methods assign that list to Erros.
                /// </summary>
                public ArrayList Erro
                {
                                set
                                {
                                                Erros=value;
                                }
                                get
                                {
                                                return Erros;
                                }
                }


                /// <summary>
                /// Adds the record to both tables and returns true only when both inserts report no
                /// errors. Validar("add") first rejects a CodSitTrib already in ldp_ld_trib_loja.
                /// If the pub insert reports errors, the ldp insert is not attempted.
                /// </summary>
                public bool Incluir(string Banco)
                {
                                Erros.Clear();

                                dba.DbAcessoProgress dbAcesso = null;

                                if(!Validar("add", Banco))
                                                return false;

                                // Built only after validation passes, so a rejected record never
                                // constructs this object.
                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                // Example: TipoTrib T, CodSitTrib 40, DescSitTrib X'Y and
                                // PercSitTrib 18 give VALUES ('T',40,'X''Y',18). A null string
                                // would appear as '' because C# concatenation turns null into an
                                // empty string.
                                Sql = @"INSERT INTO pub.[ld-trib-loja] ([Tipo-Trib],[Cod-Sit-Trib],[Desc-Sit-Trib],[Perc-Sit-Trib]) " +
                                " VALUES ('" + Aspas(TipoTrib) + "'," + CodSitTrib + ",'" + Aspas(DescSitTrib) + "'," + PercSitTrib + " )";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                // Erros now refers to the connection's list, so Erro
                                                // returns it and the next Erros.Clear empties that
                                                // same list.
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                // The four addParam calls below must run before execQueryUpdate so
                                // that every placeholder has a value.
                                Sql = "INSERT INTO ldp_ld_trib_loja (CodSitTrib,TipoTrib,DescSitTrib,PercSitTrib)" +
                                            "      VALUES                  (@CodSitTrib,@TipoTrib,@DescSitTrib,@PercSitTrib) ";

                                dbAcess.addParam("@CodSitTrib",CodSitTrib);
                                dbAcess.addParam("@TipoTrib",TipoTrib);
                                dbAcess.addParam("@DescSitTrib",DescSitTrib);
                                dbAcess.addParam("@PercSitTrib",PercSitTrib);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                // Only the first DbAcesso message is kept, prefixed
                                                // with the class and method name.
                                                Erros.Add("LdTribLoja.Incluir: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Updates TipoTrib, DescSitTrib and PercSitTrib of the row whose CodSitTrib
                /// matches, first in pub and then in ldp. The key itself is never changed by this
                /// method.
                /// </summary>
                public bool Modificar(string Banco)
                {
                                Erros.Clear();

                                dba.DbAcessoProgress dbAcesso = null;

                                // Fails unless the cache holds at least one row, so an earlier
                                // lookup in this instance must have found a record.
                                if(!Validar("mod", Banco))
                                                return false;

                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                // Example: PercSitTrib 12, TipoTrib T, DescSitTrib D and
                                // CodSitTrib 40 give SET [Perc-Sit-Trib]=12, [Tipo-Trib]='T',
                                // [Desc-Sit-Trib]='D' WHERE [Cod-Sit-Trib]=40.
                                Sql = @"UPDATE pub.[ld-trib-loja] SET " +
                                " [Perc-Sit-Trib]="  + PercSitTrib + ", [Tipo-Trib]='" + Aspas(TipoTrib) + "', [Desc-Sit-Trib]='" + Aspas(DescSitTrib) + "' " +
                                " WHERE [Cod-Sit-Trib]=" + CodSitTrib + " ";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                Sql = @"UPDATE ldp_ld_trib_loja SET TipoTrib=@TipoTrib,DescSitTrib=@DescSitTrib,PercSitTrib=@PercSitTrib " +
                                            " WHERE CodSitTrib=@CodSitTrib ";

                                // @CodSitTrib fills the WHERE clause; the other three fill the SET
                                // list.
                                dbAcess.addParam("@TipoTrib",TipoTrib);
                                dbAcess.addParam("@CodSitTrib",CodSitTrib);
                                dbAcess.addParam("@DescSitTrib",DescSitTrib);
                                dbAcess.addParam("@PercSitTrib",PercSitTrib);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdTribLoja.Modificar: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Deletes by CodSitTrib from both tables, pub first. Validar("del") checks
                /// nothing, so no Localizar is needed, and any code, including an unset 0, reaches
                /// both DELETE statements.
                /// </summary>
                public bool Excluir(string Banco)
                {
                                Erros.Clear();
                
                                dba.DbAcessoProgress dbAcesso = null;

                                if(!Validar("del", Banco))
                                                return false;

                                dbAcesso = new dba.DbAcessoProgress("ems2espe", false, true, Banco);

                                Sql = "DELETE FROM pub.[ld-trib-loja] " +
                                " WHERE [Cod-Sit-Trib]=" + CodSitTrib + " ";
                                dbAcesso.Update(Sql, "ems2espe", Banco);
                                if (dbAcesso.Erro.Count > 0)
                                {
                                                Erros = dbAcesso.Erro;
                                                return false;
                                }

                                Sql = " DELETE FROM ldp_ld_trib_loja " +
                                            " WHERE CodSitTrib=@CodSitTrib ";

                                // Only the key is needed for the delete.
                                dbAcess.addParam("@CodSitTrib",CodSitTrib);

                                dbAcess.execQueryUpdate(Sql, Banco);
                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdTribLoja.Excluir: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                return true;
                }

                /// <summary>
                /// Checks preconditions per operation. "mod" needs a cached row, "add" needs
                /// CodSitTrib absent from ldp_ld_trib_loja, and any other Status passes. Pesquisa
                /// also replaces the cache, so a Pesquisa that returns rows lets Modificar pass
                /// without Localizar.
                /// </summary>
                private bool Validar(string Status, string Banco)
                {
                                Erros.Clear();

                                if(Status == "mod"){

                                                if (DsLdTribLoja.Tables.Count == 0)
                                                {
                                                                Erros.Add("LdTribLoja.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                                                                return false;
                                                }

                                                // A cached table with no rows means the last lookup
                                                // matched nothing.
                                                if(DsLdTribLoja.Tables[0].Rows.Count == 0)
                                                {
                                                                Erros.Add("LdTribLoja.Validar: LdTribLoja nao encontrado");
                                                                return false;
                                                }

                                }

                                if(Status == "add"){
                                                DataSet ds = new DataSet();

                                                // The integer key is spliced in unquoted and needs
                                                // no Aspas; only ldp_ld_trib_loja is searched.
                                                Sql = "SELECT CodSitTrib FROM ldp_ld_trib_loja " +
                                                            " WHERE CodSitTrib=" + CodSitTrib + " ";
                                                ds = dbAcess.execSql(Sql, Banco);
                                                if (dbAcess.Erros.Count > 0)
                                                {
                                                                // Every DbAcesso message is copied here; elsewhere
                                                                // only the first is kept.
                                                                Erros.AddRange(dbAcess.Erros);
                                                                return false;
                                                }

                                                // Any existing row with this CodSitTrib blocks the
                                                // insert.
                                                if(ds.Tables[0].Rows.Count > 0)
                                                {
                                                                Erros.Add("LdTribLoja.Validar: LdTribLoja ja cadastrado");
                                                                return false;
                                                }
                                }

                                return true;
                }


                /// <summary>
                /// Loads the record for the current CodSitTrib into the properties and caches the
                /// result for Validar. Returns false on a query error or when no row matches. In
                /// the no-match case the cache is still replaced, so a following Modificar fails in
                /// Validar.
                /// </summary>
                public bool Localizar(string Banco)
                {
                                // Resetting first means a lookup that throws does not leave an
                                // earlier row cached.
                                DsLdTribLoja = new DataSet();

                                Erros.Clear();

                                Sql = @"SELECT * FROM ldp_ld_trib_loja " +
                                            " WHERE CodSitTrib=" + CodSitTrib + " ";

                                DsLdTribLoja = dbAcess.execSql(Sql, Banco);

                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdTribLoja.Localizar: " + dbAcess.Erros[0].ToString());
                                                return false;
                                }

                                // Overwrites all four properties with the stored values,
                                // discarding any the caller set before the lookup.
                                if (CarregaAtributos() == false)
                                                return false;

                                return true;
                }


                /// <summary>
                /// Takes the code as a string: every row when sit is null or empty, otherwise rows
                /// whose CodSitTrib matches sit. Returns null on a query error, with the message in
                /// Erro. The properties stay as they were, but the cached DataSet is replaced,
                /// which affects a later Modificar.
                /// </summary>
                public DataSet Pesquisa(string sit, string Banco)
                {
                				DsLdTribLoja = new DataSet();

                                Erros.Clear();

                                Sql = @"SELECT * FROM ldp_ld_trib_loja ";
                                // Unlike Localizar, the value goes in as a quoted literal after
                                // Aspas: sit 40 adds WHERE CodSitTrib='40'.
                                if (sit != "" && sit != null){ Sql = Sql + " WHERE CodSitTrib='" + Aspas(sit) + "' ";}

                                DsLdTribLoja = dbAcess.execSql(Sql, Banco);

                                if (dbAcess.Erros.Count > 0)
                                {
                                                Erros.Add("LdTribLoja.Localizar: " + dbAcess.Erros[0].ToString());
                                                return null;
                                }

                                return DsLdTribLoja;
                }

                /// <summary>
                /// Copies the first cached row into the four properties and ignores any further
                /// rows. A missing table and an empty table add the same message. An exception
                /// while reading a column, such as an unknown column name, is caught and its
                /// message recorded.
                /// </summary>
                private bool CarregaAtributos()
                {
                                if (DsLdTribLoja.Tables.Count == 0){
                                                Erros.Add("LdTribLoja.CarregaAtributos: Nenhum registro foi encontrado");
                                                return false;                
                                }

                                if (DsLdTribLoja.Tables[0].Rows.Count == 0){
                                                Erros.Add("LdTribLoja.CarregaAtributos: Nenhum registro foi encontrado");
                                                return false;                
                                }

                                try
                                                {
                                                
                                                // The setters run in this order, so if a later read
                                                // throws, the earlier properties have already been
                                                // overwritten.
                                                TipoTrib = Funcoes.getString(DsLdTribLoja.Tables[0].Rows[0]["TipoTrib"]);
                                                CodSitTrib = Funcoes.getInt(DsLdTribLoja.Tables[0].Rows[0]["CodSitTrib"]);
                                                DescSitTrib = Funcoes.getString(DsLdTribLoja.Tables[0].Rows[0]["DescSitTrib"]);
                                                PercSitTrib = Funcoes.getInt(DsLdTribLoja.Tables[0].Rows[0]["PercSitTrib"]);
                                                
                                }
                                catch (Exception e)
                                {
                                                Erros.Add("LdTribLoja.CarregaAtributos: " + e.Message );
                                                return false;
                                }
                                return true;
                }

                /// <summary>
                /// Doubles each single quote so the value can sit inside a quoted SQL literal,
                /// turning O'Brien into O''Brien. Null comes back as null.
                /// </summary>
                private static string Aspas(string valor)
                {
                                if (valor == null)
                                                return null;

                                return valor.Replace("'", "''");
                }
        }
}
