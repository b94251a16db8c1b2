/*
 * Keeps one row of ldp_item_estab, keyed by CodEstabel and ItCodigo, in properties and writes it
 * back through DbAcesso with parameterized INSERT, UPDATE and DELETE statements. Localizar loads
 * the row into DsItemEstab and copies it into the properties through CarregaAtributos. Modificar
 * refuses to run until that dataset holds a row, so Localizar must come first for updates.
 * IncluiDados drives the whole flow from a fixed-width "Dados" text and an "Operacao" flag: it
 * deletes on "D" and otherwise inserts or updates depending on whether Localizar found the row.
 * Each call reports failure by returning false and leaving messages in the list exposed by Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    public class ItemEstab
    {
        /// <summary>
        /// Holds the last statement built; every public method and Validar overwrite it, so its
        /// value between calls is just whatever ran last.
        /// </summary>
        string Sql = "";
        /// <summary>
        /// One DbAcesso instance serves every query of this object; its Erros count is checked
        /// right after each call to decide success.
        /// </summary>
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Filled by Localizar and read by CarregaAtributos and by Validar's "mod" check, which
        /// treats an empty dataset as "not located yet".
        /// </summary>
        DataSet DsItemEstab = new DataSet();
        /// <summary>
        /// Shared message list; Incluir, Modificar, Excluir and Localizar clear it first, so it
        /// holds messages of the latest operation. Erro exposes this same instance.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();

        private string _CodEstabel      = "";
        private string _ItCodigo        = "";
        private string _DepositoPad     = "";
        private decimal _ValUnitGgfM    = 0;
        private decimal _ValUnitMatM    = 0;
        private decimal _ValUnitMobM    = 0;
        private decimal _QtidadeAtu     = 0;

        /// <summary>
        /// Inserts the current property values as a new row after Validar("add") confirms no row
        /// with this CodEstabel and ItCodigo exists. On a database error it returns false and keeps
        /// only the first message, prefixed "ItemEstab.Incluir:".
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("add",Banco))
            {
                return false;
            }

            Sql = "INSERT INTO ldp_item_estab (CodEstabel,ItCodigo,DepositoPad,ValUnitGgfM,\n" +
                                            "ValUnitMatM,ValUnitMobM,QtidadeAtu)\n" +
                  "     VALUES\n" +
                        "(@CodEstabel,@ItCodigo,@DepositoPad,@ValUnitGgfM,\n" +
                        "@ValUnitMatM,@ValUnitMobM,@QtidadeAtu) ";

            dbAcess.addParam("@CodEstabel",   CodEstabel);
            dbAcess.addParam("@ItCodigo",     ItCodigo);
            dbAcess.addParam("@DepositoPad",  DepositoPad);
            dbAcess.addParam("@ValUnitGgfM",  ValUnitGgfM);
            dbAcess.addParam("@ValUnitMatM",  ValUnitMatM);
            dbAcess.addParam("@ValUnitMobM",  ValUnitMobM);
            dbAcess.addParam("@QtidadeAtu",   QtidadeAtu);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItemEstab.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updates by key: CodEstabel and ItCodigo appear only in WHERE, so this method cannot
        /// change them, while the other five columns take the property values.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            // Fails unless a prior Localizar left at least one row in DsItemEstab.
            if (!Validar("mod",Banco))
            {
                return false;
            }

            Sql = "UPDATE ldp_item_estab SET DepositoPad=@DepositoPad,ValUnitGgfM=@ValUnitGgfM,\n" +
                        "ValUnitMatM=@ValUnitMatM,ValUnitMobM=@ValUnitMobM,QtidadeAtu=@QtidadeAtu \n" +
                 " WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo";

            dbAcess.addParam("@CodEstabel",     CodEstabel);
            dbAcess.addParam("@ItCodigo",       ItCodigo);
            dbAcess.addParam("@DepositoPad",    DepositoPad);
            dbAcess.addParam("@ValUnitGgfM",    ValUnitGgfM);
            dbAcess.addParam("@ValUnitMatM",    ValUnitMatM);
            dbAcess.addParam("@ValUnitMobM",    ValUnitMobM);
            dbAcess.addParam("@QtidadeAtu",     QtidadeAtu);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItemEstab.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes by key; Validar("del") performs no checks, so no prior Localizar is needed.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del",Banco))
            {
                return false;
            }

            Sql = " DELETE FROM ldp_item_estab" +
                 " WHERE CodEstabel=@CodEstabel AND ItCodigo=@ItCodigo";

            dbAcess.addParam("@CodEstabel",CodEstabel);
            dbAcess.addParam("@ItCodigo",ItCodigo);
            
            dbAcess.execQueryUpdate(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItemEstab.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Status "mod" checks the located dataset, "add" queries for an existing key, and any
        /// other value (such as "del") passes straight through as true.
        /// </summary>
        private bool Validar(string Status,string Banco)
        {
            Erros.Clear();
            DataSet ds;
            if (Status == "mod")
            {
                if (DsItemEstab.Tables.Count == 0)
                {
                    Erros.Add("ItemEstab.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsItemEstab.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("ItemEstab.Validar: ItemEstab nao encontrado");
                    return false;
                }
            }

            /// CHEKAR CHAVE PRIMARIA
            if (Status == "add" )
            {
                ds = new DataSet();

                // Builds the key lookup as literal text, so both values go through EscapaTexto
                // first.
                Sql = "SELECT CodEstabel" + 
                      " FROM ldp_item_estab " +
                      " WHERE CodEstabel='" + EscapaTexto(CodEstabel) + "'" +
                      "    AND ItCodigo='" + EscapaTexto(ItCodigo) + "' " ;
                ds = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                
                // Any returned row means the key is taken, so the insert is refused.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("ItemEstab.Validar: ItemEstab ja cadastrado");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the row matching the current CodEstabel and ItCodigo and, on success, overwrites
        /// every property with the stored values. It returns false when the query errors or no row
        /// matches, which IncluiDados reads as "row is new".
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsItemEstab.Clear();
            Erros.Clear();
            
            Sql = "SELECT * FROM ldp_item_estab \n" +
                  " WHERE CodEstabel='" + EscapaTexto(CodEstabel) + "'" +
                  "    AND ItCodigo='" + EscapaTexto(ItCodigo) + "' " ;
            DsItemEstab = dbAcess.execSql(Sql,Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItemEstab.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }           
            if (!CarregaAtributos())
            {
                return false;
            }   
            return true;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a SQL string literal, e.g. D'OR
        /// becomes D''OR; null becomes an empty string.
        /// </summary>
        private static string EscapaTexto(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Applies one fixed-width record. "Dados" carries CodEstabel at 0-2, ItCodigo at 3-8,
        /// DepositoPad at 9-11 and four 12-character numbers starting at 12, 24, 36 and 48, so a
        /// full record is at least 60 characters. Substring throws on shorter text, and the catch
        /// turns that into a false result.
        /// </summary>
        public bool IncluiDados(DataRow drDados,string Banco)
        {
            bool Existe = false;

            try
            {
                CodEstabel       = Funcoes.getStringArquivo( drDados["Dados"].ToString().Substring(0,3));
                ItCodigo         = Funcoes.getStringArquivo( drDados["Dados"].ToString().Substring(3,6));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("ItemEstab.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // A "D" operation needs only the key, so the remaining columns are not parsed.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }

            // A failed Localizar leaves its messages in Erros, but Incluir clears the list before
            // validating, so on that path only the insert's own messages remain.
            if (Localizar(Banco))
            {
                Existe = true;
            }
            // Parsing happens after Localizar because a successful Localizar overwrites every
            // property with the stored row; reading the record afterwards lets the record's values
            // win.
            try
            {
                DepositoPad      = Funcoes.getStringArquivo( drDados["Dados"].ToString().Substring(9,3));
                ValUnitGgfM      = Funcoes.getDec(           drDados["Dados"].ToString().Substring(12,12));
                ValUnitMatM      = Funcoes.getDec(           drDados["Dados"].ToString().Substring(24,12));
                ValUnitMobM      = Funcoes.getDec(           drDados["Dados"].ToString().Substring(36,12));
                QtidadeAtu       = Funcoes.getDec(           drDados["Dados"].ToString().Substring(48,12));
            }
            catch (Exception e)
            {
                Erro.Add("ItemEstab.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Existe chooses the statement: a located row is updated, otherwise a new row is
            // inserted.
            if (!Existe)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }
            }

            return true;
            
        }

        // GET E SET DOS CAMPOS

        public string CodEstabel
        {
            get { return _CodEstabel; }
            set { _CodEstabel = value; }  
        }
        public string ItCodigo
        {
            get { return _ItCodigo; }
            set { _ItCodigo = value; }  
        }
        public string DepositoPad
        {
            get { return _DepositoPad; }
            set { _DepositoPad = value; }  
        }
        public decimal ValUnitGgfM
        {
            get { return _ValUnitGgfM; }
            set { _ValUnitGgfM = value; }  
        }
        public decimal ValUnitMatM
        {
            get { return _ValUnitMatM; }
            set { _ValUnitMatM = value; }  
        }
        public decimal ValUnitMobM
        {
            get { return _ValUnitMobM; }
            set { _ValUnitMobM = value; }  
        }
        public decimal QtidadeAtu
        {
            get { return _QtidadeAtu; }
            set { _QtidadeAtu = value; }  
        }

        /// ERROS
        public ArrayList Erro
        {
            // Returns the same list object the methods fill, not a copy; the setter replaces the
            // list every method writes to.
            get { return Erros; }
            set { Erros = value; }
        }

        /// <summary>
        /// Copies the first row of DsItemEstab into the properties. An empty dataset or a
        /// conversion exception yields false with a message, and properties assigned before an
        /// exception keep their new values.
        /// </summary>
        private bool CarregaAtributos()
        {
            // Checa se foi carregado o dataset corretamente
            if (DsItemEstab.Tables.Count == 0)
            {
                Erros.Add("ItemEstab.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsItemEstab.Tables[0].Rows.Count == 0)
            {
                Erros.Add("ItemEstab.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            // varre o dataset e carrega as propriedades
            try
            {
                CodEstabel       = Funcoes.getString(DsItemEstab.Tables[0].Rows[0]["CodEstabel"]);
                ItCodigo         = Funcoes.getString(DsItemEstab.Tables[0].Rows[0]["ItCodigo"]);
                DepositoPad      = Funcoes.getString(DsItemEstab.Tables[0].Rows[0]["DepositoPad"]);
                ValUnitGgfM      = Funcoes.getDec(   DsItemEstab.Tables[0].Rows[0]["ValUnitGgfM"]);
                ValUnitMatM      = Funcoes.getDec(   DsItemEstab.Tables[0].Rows[0]["ValUnitMatM"]);
                ValUnitMobM      = Funcoes.getDec(   DsItemEstab.Tables[0].Rows[0]["ValUnitMobM"]);
                QtidadeAtu       = Funcoes.getDec(   DsItemEstab.Tables[0].Rows[0]["QtidadeAtu"]);
            }
            catch (Exception e)
            {
                Erros.Add("ItemEstab.CarregaAtributos: " + e.Message);
                return false;                
            }
            return true;
        }

    }
}
