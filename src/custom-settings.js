// Firefox reads this file from defaults/pref and loads its autoconfig file, lpagnt.cfg, from its own folder
pref("general.config.filename", "lpagnt.cfg");
pref("general.config.obscure_value", 0);
